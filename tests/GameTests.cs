/*
 * xUnit tests that drive the game through Session commands and raw Host frames, then check scenes,
 * objects, sprites, sounds, statics and the saved settings file. Each test instance gets its own
 * temporary settings file, which the constructor passes to Restart and Dispose deletes. Restart
 * puts the game scripts' static fields back and calls Session.Start, so nothing carries over from
 * an earlier test or a simulated earlier run. Tests run one at a time because Host, Session and
 * those statics are shared. Until advances frames until a condition holds or the frame limit is
 * reached, then asserts the condition.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does, with a fresh settings file, and plays it through its commands.
public class GameTests : IDisposable
{
    readonly string settings = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");

    public GameTests() => Restart();

    // A new start as a new process sees it: the scripts' statics as they begin, the settings as saved.
    void Restart()
    {
        // These two fields are private statics, so reflection sets them back to on.
        foreach (string setting in new[] { "sound", "music" })
            typeof(ControllerScript).GetField(setting, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
        // The first test checks that after launch both of these equal
        // BackgroundScript.colorScheme.
        BlockScript.colorScheme = ParticleScript.colorScheme = -1;
        ControllerScript.blockSpeed = 3;
        ControllerScript.score = 0;
        ControllerScript.lastScore = 0;
        ControllerScript.playing = false;
        // Otherwise this list would still hold entries from the previous start.
        ControllerScript.soundButtons.Clear();
        // Start reads the settings file again, so a Restart after a saved change sees that change.
        Session.Start(settings);
    }

    public void Dispose() => File.Delete(settings);

    /// <summary>
    /// Throws NullReferenceException when no live object has the name, which fails the test.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static GameObject Player => GameObject.Find("Player");
    static float PanelY(string panel) => Find<RectTransform>(panel).anchorMin.y;
    string[] Saved() => File.ReadAllLines(settings);

    // Runs frames of 0.02 s, as wait does, until done; the sounds that start meanwhile add up.
    static void Until(Func<bool> done)
    {
        // 5000 frames are 5000 × 0.02 = 100 s of unscaled steps. The assert then fails a test
        // whose condition never came true.
        for (int frame = 0; frame < 5000 && !done(); frame++)
            Host.Frame(0.02f);
        Assert.True(done());
    }

    [Fact]
    public void LaunchSavesDefaultsShowsTheHighScorePlaysMusicAndPicksOneColourScheme()
    {
        // Saved lines come out in dictionary order, so they are sorted before comparing.
        Assert.Equal(new[] { "HighScore=0", "Pref_Music=true", "Pref_Sound=true" }, Saved().Order());
        Assert.Equal("High Score: 0", Find<Text>("HighScore").text);
        // The launch frame starts exactly one sound, from an AudioSource on Controller.
        Assert.Equal(new[] { "Controller" }, Host.Sounds);
        int scheme = BackgroundScript.colorScheme;
        Assert.Equal("background" + scheme, Find<SpriteRenderer>("Controller").sprite.name);
        Assert.Equal((scheme, scheme), (BlockScript.colorScheme, ParticleScript.colorScheme));
    }

    [Fact]
    public void PlayButtonShowsItsPressedSpriteClicksAndStartsTheGame()
    {
        var button = Find<PlayButtonScript>("PlayButton");
        // Called directly so each sprite state can be seen; the play command passes through both
        // within one call.
        button.MouseDown();
        Assert.Equal("playPressed", Find<Image>("PlayButton").sprite.name);
        button.MouseUp();
        Assert.Equal("play", Find<Image>("PlayButton").sprite.name);
        Session.Command("play");
        // The click is recorded during the command, after Command cleared Sounds, even though the
        // menu is gone by the time it returns.
        Assert.Contains("PlayButton", Host.Sounds);
        Assert.Equal(1, Host.Scene);
        Assert.True(ControllerScript.playing);
        Assert.True(Player);
    }

    [Fact]
    public void TapSlidesThePlayerTiltedToTheOtherWallWhichStopsItAndLeavesACrashForTwoSeconds()
    {
        Session.Command("play");
        // x starts negative. After 0.1 s the player has moved at least 0.5 to the right but not
        // past the middle.
        float left = Player.transform.position.x;
        Session.Command("tap");
        Session.Command("wait 0.1");
        Assert.InRange(Player.transform.position.x, left + 0.5f, 0);
        // 340 degrees, since the stub's Quaternion keeps angles from 0 to 360.
        Assert.Equal(340, Player.transform.localEulerAngles.z);
        Until(() => Player.transform.localEulerAngles.z == 0);
        // The player ends mirrored at -left, to three decimal places, and upright.
        Assert.Equal(-left, Player.transform.position.x, 3);
        Assert.Contains("RightBounds", Host.Sounds);
        // score grows with time, so its gain from the hit until the clone is gone measures the
        // crash's life: 2 s to one decimal place.
        float hit = ControllerScript.score;
        Assert.True(GameObject.Find("CrashParticle(Clone)"));
        Until(() => !GameObject.Find("CrashParticle(Clone)"));
        Assert.Equal(2, ControllerScript.score - hit, 1);
    }

    [Fact]
    public void TapWhileThePlayerIsMovingIsIgnored()
    {
        Session.Command("play");
        Session.Command("tap");
        Session.Command("wait 0.1");
        Session.Command("tap");
        Session.Command("wait 1");
        // The second tap, made while the player moves, changes nothing, and the player still ends
        // on the right.
        Assert.True(Player.transform.position.x > 0);
    }

    [Fact]
    public void BlocksFallFasterFromAboveInColumnsThatSwitchSidesWithAGapAndAreDestroyedBelow()
    {
        Session.Command("play");
        var first = Host.Objects.Single(g => g.tag == "Block").transform.position;
        // The first block appears above the view's top edge at y 5 and off centre.
        Assert.True(first.y > 5 && Math.Abs(first.x) > 1);
        // With the player gone, the loop watches blocks until both sides have been used and one
        // has gone below -5.5.
        UnityEngine.Object.Destroy(Player);
        float lowest = 0;
        bool left = false, right = false;
        Until(() =>
        {
            var blocks = Host.Objects.Where(g => g.tag == "Block").Select(g => g.transform.position).ToList();
            foreach (var a in blocks)
            {
                lowest = Math.Min(lowest, a.y);
                left |= a.x < 0;
                right |= a.x > 0;
                // Any two blocks on opposite sides, where the product of their x values is
                // negative, are more than 4 units apart in y.
                Assert.All(blocks.Where(b => b.x * a.x < 0), b => Assert.True(Math.Abs(a.y - b.y) > 4));
            }
            return left && right && lowest < -5.5f;
        });
        Session.Command("wait 5");
        // blockSpeed starts at 3, as Restart sets it, and has grown by now.
        Assert.True(ControllerScript.blockSpeed > 3.5f);
        Assert.All(Host.Objects.Where(g => g.tag == "Block"), g =>
        {
            // No block remains below y -7, and every block's velocity follows the current speed.
            Assert.True(g.transform.position.y > -7);
            Assert.Equal(-ControllerScript.blockSpeed, g.GetComponent<Rigidbody2D>().velocity.y);
        });
    }

    [Fact]
    public void TimeCountsTheSecondsWhileThePlayerLives()
    {
        Session.Command("play");
        Session.Command("wait 1");
        Assert.Equal("Time: 1", Find<Text>("Time").text);
        Until(() => !Player);
        // After death the text must stay the same, yet differ from the value it had at one second.
        string final = Find<Text>("Time").text;
        Session.Command("wait 1");
        Assert.Equal(final, Find<Text>("Time").text);
        Assert.NotEqual("Time: 1", final);
    }

    [Fact]
    public void DeathWithANewHighScoreShowsTheBannerSavesItAndReturnsToTheMenuThreeSecondsLater()
    {
        Session.Command("play");
        Until(() => !Player);
        int score = Mathf.RoundToInt(ControllerScript.score);
        // Counting from death, the banner sits at 0.75 by 0.5 s. The scene is still 1 at 0.5 + 2.4
        // = 2.9 s and is 0 at 3.1 s.
        Session.Command("wait 0.5");
        Assert.Equal(0.75f, PanelY("LastScoreImg"));
        Assert.Contains("HighScore=" + score, Saved());
        Session.Command("wait 2.4");
        Assert.Equal(1, Host.Scene);
        Session.Command("wait 0.2");
        Assert.Equal(0, Host.Scene);
        Assert.Equal("Last Score: " + score, Find<Text>("LastScoreText").text);
        Assert.Equal("High Score: " + score, Find<Text>("HighScore").text);
        // Back in the menu, speed, score and playing are reset.
        Assert.Equal((3f, 0f, false), (ControllerScript.blockSpeed, ControllerScript.score, ControllerScript.playing));
    }

    [Fact]
    public void ScoreBelowTheHighScoreNeitherReplacesItNorShowsTheBanner()
    {
        // Set in memory only, before play, so the game compares against 1000 without the file
        // being written.
        PlayerPrefs.SetInt("HighScore", 1000);
        Session.Command("play");
        Until(() => !Player);
        Session.Command("wait 0.5");
        // 0.85 here, instead of the banner position 0.75 seen after a new high score.
        Assert.Equal(0.85f, PanelY("LastScoreImg"));
        Session.Command("wait 3");
        Assert.Equal("High Score: 1000", Find<Text>("HighScore").text);
    }

    [Fact]
    public void TutorialShowsTheInstructionAndSlowsTimeWhileThePlayerIsInsideTut()
    {
        Session.Command("play");
        Session.Command("wait 0.5");
        Assert.Equal(0.75f, PanelY("Instruction"));
        // During wait 1 at a scale of 0.2, its 50 frames advance only 0.2 s of game time.
        Until(() => Time.timeScale == 0.2f);
        Session.Command("wait 1");
        Assert.Equal((0.2f, 0.75f), (Time.timeScale, PanelY("Instruction")));
        // Once score passes 3.2, time runs at full speed again and the instruction has moved to
        // 0.85 or beyond.
        Until(() => ControllerScript.score > 3.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(PanelY("Instruction") >= 0.85f);
    }

    [Fact]
    public void SoundToggleIsSavedShownAndSilencesTheClick()
    {
        Session.Command("sound");
        Assert.Contains("Pref_Sound=false", Saved());
        Assert.Equal("soundOff", Find<Image>("SoundButton").sprite.name);
        Session.Command("play");
        // With sound off, the click never starts.
        Assert.DoesNotContain("PlayButton", Host.Sounds);
    }

    [Fact]
    public void MusicToggleIsSavedShownAndStopsAndRestartsTheMusic()
    {
        Session.Command("music");
        Assert.Contains("Pref_Music=false", Saved());
        Assert.Equal("musicOff", Find<Image>("MusicButton").sprite.name);
        // The music stops at once, and turning it back on starts it again as the command's only
        // sound.
        Assert.False(Find<AudioSource>("Controller").isPlaying);
        Session.Command("music");
        Assert.Contains("Pref_Music=true", Saved());
        Assert.Equal("musicOn", Find<Image>("MusicButton").sprite.name);
        Assert.Equal(new[] { "Controller" }, Host.Sounds);
    }

    [Fact]
    public void SettingsSavedByOneStartAreReadByTheNext()
    {
        Session.Command("sound");
        Session.Command("music");
        Restart();
        Assert.Equal("soundOff", Find<Image>("SoundButton").sprite.name);
        Assert.Equal("musicOff", Find<Image>("MusicButton").sprite.name);
        // Nothing plays at the new start, because music was saved as off.
        Assert.Empty(Host.Sounds);
    }

    [Fact]
    public void ResetSetsTheSavedHighScoreToZero()
    {
        PlayerPrefs.SetInt("HighScore", 7);
        // Saved first, so the file holds 7 before reset writes 0.
        PlayerPrefs.Save();
        Session.Command("reset");
        Assert.Contains("HighScore=0", Saved());
        Assert.Equal("High Score: 0", Find<Text>("HighScore").text);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Assert.True(Session.Running);
        // Running is cleared only by Session's Application.quitting handler, so this shows that
        // quit raised it.
        Session.Command("quit");
        Assert.False(Session.Running);
    }
}
