/*
 * Plays each scene end to end as a player would and checks the printed lines for their order, not
 * their exact positions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a scene, played through the host program as a player would.</summary>
public class SceneTests
{
    /// <summary>
    /// Finds each line at or after the previous match, so the lines must come in the given order,
    /// with anything allowed between them.
    /// </summary>
    static void InOrder(params string[] lines)
    {
        int at = 0;
        foreach (string line in lines)
        {
            at = Game.Lines.IndexOf(line, at);
            Assert.True(at >= 0, "missing, or out of order: " + line);
        }
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void NewGameFadesTheTitleAndPlaysTheIntroToChapterHouse(bool subtitles)
    {
        // 100 frames after NewGame the title has faded: the new-game text's alpha is below zero
        // and the camera has reached x −4.
        Game.Play(0, "call menuScript.StartGame", "call menuScript.setSubtitles " + subtitles, "call menuScript.NewGame", "frames 100");
        InOrder("textNewGame shown", "textLoadGame shown", "titleCanvas hidden");
        Assert.True(Game.Get<Text>("NewGameText").color.a < 0);
        Assert.Equal(-4f, Game.Find("sceneCamera").transform.position.x);

        // Two seconds into the camera's turn, the turn's one thunder has ended.
        Game.Run("frames 1350");
        Assert.False(Game.Get<AudioSource>("thunder").isPlaying);
        Game.Run("frames 500");
        Assert.Equal(0.2f, Game.Find("bottle").transform.position.y, 3);
        Assert.Equal(357, Game.Find("doorHinge").transform.rotation.eulerAngles.y, 1);
        // By now the corridor is fully opaque and drawn with the Standard shader.
        Assert.True(Game.Get<Renderer>("corridor0").material.color.a >= 1);
        Assert.Equal("Standard", Game.Get<Renderer>("corridor0").material.shader.name);
        Game.Run("frames 1000");
        InOrder("tap sound played", "lightning light intensity 8", "thunder sound played", "block destroyed", "scene ChapterHouse loaded");
        // AudioSource prints only when a sound starts while not already playing, so two lines mean
        // two separate thunder starts.
        Assert.Equal(2, Game.Lines.Count(l => l == "thunder sound played"));
        // The subtitle lines appear only when subtitles were switched on before NewGame.
        Assert.Equal(subtitles, Game.Lines.Any(l => l.StartsWith("subtitle text \"As the drunken haze")));
        Assert.Equal(subtitles, Game.Lines.Any(l => l.StartsWith("subtitle text \"I’ve only found two solutions")));
    }

    [Fact]
    public void TheLaptopOpensTheShopWhichHoldsClicksAndTheDoorLoadsTheLevel()
    {
        // 960, 540 is the centre of the default 1920 x 1080 screen and opens the shop; while it is
        // open, the second click loads no level.
        Game.Play(2, "click 960 540", "click 492 540");
        Assert.Contains("GameInfo shown", Game.Lines);
        Assert.DoesNotContain("scene ProvingGround loaded", Game.Lines);

        Game.Run("call HomeInteraction.close", "click 492 540");
        InOrder("GameInfo hidden", "scene ProvingGround loaded");
    }

    [Fact]
    public void AWalkThroughTheLevelReachesTheExit()
    {
        Game.Play(1, "axis Vertical 1", "frames 210", "axis Vertical 0", "button f", "frames 20",
            "axis Vertical 1", "frames 60", "axis Vertical 0", "button f", "key E", "axis Vertical 1", "frames 60",
            "axis Vertical 0", "hold LeftShift", "frames 5", "release LeftShift", "key Escape", "key Escape",
            "axis Vertical 1", "frames 100");
        InOrder("walletUpdateObj shown", "introCamera destroyed", "camera2 camera on", "objText text \" /  / Find the way out\"",
            "lamp1 light off", "Hyper shown", "time scale 0", "PausePanel shown", "time scale 1", "door destroyed",
            "scene ChapterHouse loaded");
        Assert.DoesNotContain(Game.Lines, l => l.StartsWith("exception"));
    }
}
