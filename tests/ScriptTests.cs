/*
 * Builds a LightSwitch by hand, outside any scene, and checks that one switch inverts each light's
 * enabled state. The assembly attribute runs tests one at a time, since they share static state
 * such as Game.Lines, Input and Time.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    [Fact]
    public void LightSwitchFlipsEachAssignedLightAndSkipsTheRest()
    {
        LightSwitch lights = new GameObject("lightSwitch").AddComponent<LightSwitch>();
        lights.thisLight = new GameObject("lamp1").AddComponent<Light>();
        lights.thisLight2 = new GameObject("lamp2").AddComponent<Light>();
        lights.thisLight2.enabled = false;

        lights.actSwitch();

        Assert.False(lights.thisLight.enabled);
        Assert.True(lights.thisLight2.enabled);
    }
}
