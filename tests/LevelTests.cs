/*
 * Drives the level scene, build index 1, through Game.Play with frame, axis, key and button
 * commands, then checks positions, tags, lights and printed lines. Distances follow from frame
 * counts: a frame is 1/60 s, so 60 frames at full axis move the player 4 units, and the tests
 * expect Noir to walk at 2 and Hyper at 8. Each test begins with Game.Play, which clears the
 * printed lines and starts the host.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level, played from the player's start at the origin; walking is 4 units a second.</summary>
public class LevelTests
{
    /// <summary>
    /// Uses First, so a name with no object throws rather than returning null.
    /// </summary>
    static Vector3 At(string name) => Game.Find(name).transform.position;

    [Fact]
    public void TheSecondCameraTakesOverWhenTheIntroAnimationEnds()
    {
        // The placeholder animation lasts two seconds, 120 frames.
        Game.Play(1, "frames 115");
        // After 115 of the 120 frames the intro still runs and camera2 stays off.
        Assert.False(Game.Get<Camera>("camera2").enabled);
        Game.Run("frames 10");
        // The two lines must be adjacent: the intro camera is destroyed and camera2 switched on
        // with nothing printed between them.
        Assert.Equal(Game.Lines.IndexOf("introCamera destroyed") + 1, Game.Lines.IndexOf("camera2 camera on"));
        Assert.True(Game.Get<Camera>("camera2").enabled);
    }

    [Fact]
    public void ModeKeysSwitchNoirAndHyperWithTheirBannerLightAndSpeed()
    {
        // Traced: 60 frames at full axis give x 4; after Q, 59 frames add about 2, so about 6;
        // after E, 59 frames add about 8, so about 14. Each check compares to one decimal place.
        Game.Play(1, "axis Horizontal 1", "frames 60");
        Assert.Equal(4, At("player").x, 1);
        Game.Run("key Q", "frames 59");
        Assert.Equal(6, At("player").x, 1);
        Assert.True(Game.Find("Noir").activeInHierarchy);
        Assert.Equal(new Color(0.1f, 0.1f, 0.1f, 1), RenderSettings.ambientLight);
        Assert.Equal(new Vector3(700, -420, 0), Game.Find("Noir").transform.localPosition);
        Game.Run("key E", "frames 59");
        Assert.Equal(14, At("player").x, 1);
        Assert.False(Game.Find("Noir").activeInHierarchy);
        Assert.True(Game.Find("Hyper").activeInHierarchy);
        Assert.Equal(new Vector2(255, 65), Game.Get<RawImage>("hyperPic").rectTransform.sizeDelta);
        Assert.Equal(Color.white, RenderSettings.ambientLight);
        // A second E leaves Hyper and sets the ambient light to grey, not back to white or the
        // Noir tint.
        Game.Run("key E");
        Assert.False(Game.Find("Hyper").activeInHierarchy);
        Assert.Equal(Color.grey, RenderSettings.ambientLight);
    }

    [Fact]
    public void PickupsAddToTheWalletAndFade()
    {
        Game.Play(1, "axis Vertical 1", "frames 55");
        // Substring(1) drops the leading $; the five digits are zero-padded, as the pattern below
        // requires.
        int small = int.Parse(Game.Get<Text>("WalletText").text.Substring(1));
        Assert.InRange(small, 0, 99);
        Assert.Matches(@"^\$\d{5}$", Game.Get<Text>("WalletText").text);
        Assert.Equal(Game.Get<Text>("WalletText").text, Game.Get<Text>("PauseWalletText").text);
        // Mid-pickup: the popup has risen above its start, its text has begun to fade, and the
        // picked-up object's alpha is at most 0.9.
        Assert.True(Game.Find("walletUpdateObj").transform.localPosition.y > 0);
        Assert.True(Game.Get<Text>("walletUpdateText").color.a < 1);
        Assert.InRange(Game.Get<Renderer>("wallet").material.color.a, 0, 0.9f);

        Game.Run("frames 60");
        // Sixty frames on, the total has grown by 100 to 499 over the earlier reading, the popup
        // is hidden and the wallet object is gone.
        Assert.InRange(int.Parse(Game.Get<Text>("WalletText").text.Substring(1)) - small, 100, 499);
        Assert.False(Game.Find("walletUpdateObj").activeInHierarchy);
        Assert.Contains("wallet destroyed", Game.Lines);
        // Five more seconds walking north also clear the junk and the crate.
        Game.Run("frames 300");
        Assert.Contains("junk destroyed", Game.Lines);
        Assert.Contains("crate destroyed", Game.Lines);
    }

    [Fact]
    public void TheObjectiveShowsWithAnOutlinePulse()
    {
        // 140 frames north is about 9.3 units.
        Game.Play(1, "axis Vertical 1", "frames 140");
        Outline outline = Game.Get<Outline>("objText");
        Assert.Equal("\n\nFind the way out", Game.Get<Text>("objText").text);
        // While pulsing, the outline's offset lies between 2 and 51 and its red is full; 12 frames
        // later it has settled to offset 1 with no red.
        Assert.InRange(outline.effectDistance.x, 2, 51);
        Assert.Equal(1, outline.effectColor.r);
        Game.Run("frames 12");
        Assert.Equal((1f, 0f), (outline.effectDistance.x, outline.effectColor.r));
    }

    [Fact]
    public void FOpensTheDoubleDoorBothLeavesTogether()
    {
        // 210 frames north is 14 units, by the double door; 18 frames after f the two hinges have
        // turned opposite ways, to yaws 270 and 90.
        Game.Play(1, "axis Vertical 1", "frames 210", "axis Vertical 0", "button f", "frames 18");
        Assert.Equal(270, Game.Find("doorLeftHinge").transform.rotation.eulerAngles.y, 1);
        Assert.Equal(90, Game.Find("doorRightHinge").transform.rotation.eulerAngles.y, 1);
        Assert.Equal(("DoorOpen", "DoorOpen"), (Game.Find("doorLeft").tag, Game.Find("doorRight").tag));
    }

    [Fact]
    public void ABashInHyperModeKnocksADoorDown()
    {
        // 390 frames north is 26 units; E enters Hyper and two frames of LeftShift make the bash.
        Game.Play(1, "axis Vertical 1", "frames 390", "axis Vertical 0", "key E", "hold LeftShift", "frames 2", "release LeftShift");
        Assert.Equal("DoorOpen", Game.Find("door").tag);
        // The door falls: its hinge pitches to 270 and it stops being kinematic, so physics moves
        // it until it is destroyed 60 frames later.
        Assert.Equal(270, Game.Find("doorHinge").transform.rotation.eulerAngles.x, 1);
        Assert.False(Game.Get<Rigidbody>("door").isKinematic);
        Game.Run("frames 60");
        Assert.Contains("door destroyed", Game.Lines);
    }

    /// <summary>
    /// Worked case: with no mode, distance 4 at speed 4 gives (10 − 4) / 4 × 60 = 90 frames; in
    /// Hyper, distance 6 at speed 8 gives 30. The cases put the sighting edge between 4 and 6 with
    /// no mode, beyond 6 in Hyper and inside 4 in Noir.
    /// </summary>
    [Theory]
    [InlineData("", 4, 4, true)]
    [InlineData("", 6, 4, false)]
    [InlineData("key E", 6, 8, true)]
    [InlineData("key Q", 4, 2, false)]
    public void TheEnemySeesThePlayerInsideAWindowThatTheModeSizes(string mode, float distance, float speed, bool seen)
    {
        // Up to the enemy's z, 10 to the right of it, then sideways in the mode to the distance.
        Game.Play(1, "axis Vertical 1", "frames 450", "axis Vertical 0", mode, "axis Horizontal -1", $"frames {(10 - distance) / speed * 60}", "axis Horizontal 0", "frames 30");
        // The enemy starts at x −10, so any move toward the player shows it saw them.
        Assert.Equal(seen, At("enemy").x > -10);
    }

    [Fact]
    public void TheEnemyChasesLosesThePlayerAndWalksBack()
    {
        // 450 frames north is 30 units, level with the enemy's post at z 30; 90 frames west leave
        // the player 4 from it, inside the window.
        Game.Play(1, "axis Vertical 1", "frames 450", "axis Vertical 0", "axis Horizontal -1", "frames 90", "axis Horizontal 0", "frames 30");
        float chased = At("enemy").x;
        Assert.True(chased > -10);
        // In Hyper, 150 frames east cover 20 units and take the player out of sight; the enemy has
        // still got further east than where the chase stood.
        Game.Run("key E", "axis Horizontal 1", "frames 150", "axis Horizontal 0");
        Assert.True(At("enemy").x > chased);
        Game.Run("frames 400");
        // 400 frames later it is exactly back at its post, height 2 included.
        Assert.Equal(new Vector3(-10, 2, 30), At("enemy"));
    }

    [Fact]
    public void ABashDownsTheEnemyWhoStandsUpFiveSecondsLater()
    {
        // f beside the enemy opens no door and leaves the enemy as it is.
        Game.Play(1, "axis Vertical 1", "frames 450", "axis Vertical 0", "key E", "axis Horizontal -1", "frames 70", "axis Horizontal 0", "button f", "frames 20", "hold LeftShift", "frames 60", "release LeftShift");
        // A downed enemy drops from height 2 to 1 and carries the Downed tag.
        Assert.Equal("Downed", Game.Find("enemy").tag);
        Assert.Equal(1, At("enemy").y);
        Game.Run("frames 300");
        // 300 frames, five seconds, later it stands again with its Enemy tag.
        Assert.Equal(("Enemy", 2f), (Game.Find("enemy").tag, At("enemy").y));
        // A second bash right after it stands keeps it down.
        Game.Run("hold LeftShift", "frames 5", "release LeftShift", "frames 90");
        Assert.Equal(("Downed", 1f), (Game.Find("enemy").tag, At("enemy").y));
    }

    [Fact]
    public void EscapePausesWithItsTabsAndResumes()
    {
        Game.Play(1, "key Escape", "slide brightness 50", "call GameUI.pauseTab GameplayPanel");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.Find("PausePanel").activeInHierarchy);
        // Color.grey * 0.5 scales all four channels, alpha included.
        Assert.Equal(Color.grey * 0.5f, RenderSettings.ambientLight);
        Assert.Equal((false, true, false), (Game.Find("GameInfoPanel").activeInHierarchy, Game.Find("GameplayPanel").activeInHierarchy, Game.Find("AVPanel").activeInHierarchy));
        Game.Run("axis Vertical 1", "frames 30");
        // While paused the time scale is 0, so deltaTime is 0 and holding forward moves nothing.
        Assert.Equal(0, At("player").z);
        Game.Run("key Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Find("PausePanel").activeInHierarchy);
    }

    [Fact]
    public void TheHudShowsTheBigScoreAndTheSubtitle()
    {
        Game.Play(1, "call GameUI.bigScoreGet", "call GameUI.setSubtitles true");
        Assert.Contains("bigScore texture bigScoreImage", Game.Lines);
        Assert.True(Game.Find("subtitle").activeInHierarchy);
        Game.Run("call GameUI.setSubtitles false");
        Assert.False(Game.Find("subtitle").activeInHierarchy);
    }
}
