using UnityEngine;

/// <summary>
/// Moves the player on the Horizontal and Vertical axes and holds the player's mode. Q switches noir
/// mode (creep and crouch, so slower) and E hyper mode (run and bash, so faster); switching one on
/// switches the other off. GameUI sets bashing while Left Shift is held in hyper mode.
/// </summary>
public class ThirdPersonController : MonoBehaviour {

    public bool bashing;

    bool noir;
    bool hyper;

	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            noir = !noir;
            hyper = false;
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            hyper = !hyper;
            noir = false;
        }

        // Units per second: 2 creeping in noir, 4 walking, 8 running in hyper.
        float speed = noir ? 2f : hyper ? 8f : 4f;
        transform.Translate(new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * speed * Time.deltaTime);
    }

    public bool IsNoir()
    {
        return noir;
    }

    public bool IsHyper()
    {
        return hyper;
    }
}
