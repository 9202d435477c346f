/*
 * Toggles up to four lights at once whenever actSwitch is called.
 */
using UnityEngine;

public class LightSwitch : MonoBehaviour {

    public Light thisLight;
    public Light thisLight2;
    public Light thisLight3;
    public Light thisLight4;

	/// <summary>
	/// thisLight is flipped with no null check, so it must be set. The other three are skipped when
	/// left empty. Each light flips on its own, so lights that start in opposite states stay
	/// opposite.
	/// </summary>
	public void actSwitch()
    {
        if (thisLight.enabled == true)
        {
            thisLight.enabled = false;
        }
        else if (thisLight.enabled == false)
        {
            thisLight.enabled = true;
        }
        if (thisLight2 != null)
        {
            if (thisLight2.enabled == true)
            {
                thisLight2.enabled = false;
            }
            else if (thisLight2.enabled == false)
            {
                thisLight2.enabled = true;
            }
        }
        if (thisLight3 != null)
        {
            if (thisLight3.enabled == true)
            {
                thisLight3.enabled = false;
            }
            else if (thisLight3.enabled == false)
            {
                thisLight3.enabled = true;
            }
        }
        if (thisLight4 != null)
        {
            if (thisLight4.enabled == true)
            {
                thisLight4.enabled = false;
            }
            else if (thisLight4.enabled == false)
            {
                thisLight4.enabled = true;
            }
        }
    }
}
