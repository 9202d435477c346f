/*
 * Drives the title scene, build index 0, the level's HUD for settings it shares with the title,
 * and the shop in scene 2, calling script methods by name through the host's call command. Camera
 * turns are read as the scene camera's yaw; settings are read back from Screen, RenderSettings and
 * the printed lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The title's menus, the settings that the title and the HUD share, and the shop.</summary>
public class MenuTests
{
    static float Yaw() => Game.Find("sceneCamera").transform.rotation.eulerAngles.y;

    [Fact]
    public void OptionsAndCreditsTurnTheCameraToTheirPanelsAndBack()
    {
        Game.Play(0, "call menuScript.Options", "frames 45");
        // 45 frames after Options the camera has turned to yaw 45, to two decimal places; leaving
        // brings it to 90 and credits turn it to 135.
        Assert.Equal(45, Yaw(), 2);
        Assert.True(Game.Find("optionsCanvas").activeInHierarchy);
        Assert.False(Game.Find("titleCanvas").activeInHierarchy);
        // Each submenu hides the back button while open, and its exit shows the button again and
        // hides the submenu's item.
        foreach (var (open, exit, item) in new[] { ("Gameplay", "exitGameplay", "gameOption1"), ("Video", "exitVideo", "videoOption4"), ("Audio", "exitAudio", "audioOption3") })
        {
            Game.Run("call menuScript." + open);
            Assert.False(Game.Find("backButton").activeInHierarchy);
            Assert.True(Game.Find(item).activeInHierarchy);
            Game.Run("call menuScript." + exit);
            Assert.True(Game.Find("backButton").activeInHierarchy);
            Assert.False(Game.Find(item).activeInHierarchy);
        }
        Game.Run("call menuScript.exitOptions", "frames 46");
        Assert.Equal(90, Yaw(), 2);
        Assert.True(Game.Find("titleCanvas").activeInHierarchy);

        Game.Run("call menuScript.setCredits true", "frames 46");
        Assert.Equal(135, Yaw(), 2);
        Assert.True(Game.Find("creditsText").activeInHierarchy);
        Assert.False(Game.Find("Title").activeInHierarchy);
        Game.Run("call menuScript.setCredits false", "frames 45");
        Assert.Equal(90, Yaw(), 2);
        Assert.True(Game.Find("Title").activeInHierarchy);
        Assert.False(Game.Find("creditsText").activeInHierarchy);
    }

    [Theory]
    [InlineData(0, "menuScript", "brightnessSet")]
    [InlineData(1, "GameUI", "brightness")]
    public void VideoSettingsSetTheScreenAndTheAmbientLight(int scene, string script, string slider)
    {
        Game.Play(scene);
        // Each case pairs a digit string with the size it must give; 12345 matches none, so the
        // 1920 x 1080 set just before stays.
        foreach (var (digits, width, height) in new[] { ("800600", 800, 600), ("1024768", 1024, 768), ("19201080", 1920, 1080), ("12345", 1920, 1080) })
        {
            Game.Run($"call {script}.setResolution {digits}");
            Assert.Equal((width, height), (Screen.width, Screen.height));
        }
        Game.Run($"call {script}.setFullscreen true", $"call {script}.setFullscreen false");
        // Screen prints only when something changes, so each toggle adds one line and the last two
        // must be fullscreen then windowed.
        Assert.Equal(new[] { "screen 1920 x 1080 fullscreen", "screen 1920 x 1080 windowed" }, Game.Lines.Where(l => l.Contains("x 1080")).TakeLast(2));

        Game.Run($"slide {slider} 50");
        // Slider 50 gives half of Color.grey (0.5, 0.5, 0.5, 1), alpha included: (0.25, 0.25,
        // 0.25, 0.5).
        Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 0.5f), RenderSettings.ambientLight);
    }

    [Fact]
    public void TheLinksOpenTheirFourAddresses()
    {
        // Five calls but four expected lines: openSite 5 opens nothing.
        Game.Play(0, "call menuScript.openSite 1", "call menuScript.openSite 2", "call menuScript.openSite 3", "call menuScript.openSite 4", "call menuScript.openSite 5");
        Assert.Equal(new[] { "open https://twitter.com/examplestudio", "open https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID",
            "open https://www.reddit.com/subreddits/create", "open https://www.tumblr.com/blog/examplestudio" }, Game.Lines.Where(l => l.StartsWith("open ")));
    }

    [Theory]
    [InlineData(0, "menuScript")]
    [InlineData(1, "GameUI")]
    public void ExitQuitsTheGame(int scene, string script)
    {
        Game.Play(scene, $"call {script}.Exit");
        // Quit must be the last line printed.
        Assert.Equal("quit", Game.Lines.Last());
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void TheShopShowsEachKindOfPerkAndBuysWhatItOffers()
    {
        Game.Play(2);
        // setDesc selects the perk whose cost and button text are checked; the purchase calls act
        // on that selection.
        void Shows(string perk, string cost, string button)
        {
            Game.Run("call HomeInteraction.setDesc " + perk);
            Assert.Equal((cost, button), (Game.Get<Text>("perkCost").text, Game.Get<Text>("buyButton").text));
        }
        // H1 and N1 are owned from the start. Buying -1 while it shows Locked changes nothing;
        // buying +2 makes -1 purchasable, and buying -1 makes +5 purchasable.
        Shows("H1", "N/A", "Unlocked");
        Game.Run("call HomeInteraction.purchase");
        Shows("N1", "N/A", "Unlocked");
        Shows("-1", "$10", "Locked");
        Game.Run("call HomeInteraction.purchase");
        Shows("+1", "$1000", "Purchase");
        Game.Run("call HomeInteraction.purchase");
        Assert.Equal("Unlocked", Game.Get<Text>("buyButton").text);
        Shows("-1", "$10", "Locked");
        Shows("+2", "$3", "Purchase");
        Game.Run("call HomeInteraction.purchase");
        Shows("+5", "$6", "Locked");
        Shows("-1", "$10", "Purchase");
        Game.Run("call HomeInteraction.purchase");
        Shows("+5", "$6", "Purchase");
        // Fourteen flags, of which the trace above leaves five set.
        Assert.Equal(new[] { true, true, true, true, false, false, false, false, false, false, true, false, false, false }, Game.Get<HomeInteraction>("home").HasBought);
    }
}
