/*
 * Holds objective text that PlayerScript passes to the UI.
 */
using UnityEngine;

public class ObjectiveUpdate : MonoBehaviour {

    public string objective;

	public string getObjective()
    {
        return objective;
    }
}
