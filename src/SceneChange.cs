using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Any trigger entry loads the next scene by build index. This relies on the scenes being in order
/// in the build settings.
/// </summary>
public class SceneChange : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter()
    {
        int level = SceneManager.GetActiveScene().buildIndex;
        level++;
        SceneManager.LoadScene(level);
    }
}
