// Starts the game: builds the scenes, loads the menu, then plays one typed command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Settings are read from PlayerPrefs.txt in the working directory, and PlayerPrefs.Save writes
// them back there. Start loads the menu and runs its first frame before the first status is
// printed.
Session.Start("PlayerPrefs.txt");
Console.WriteLine(Session.Status());
string line;
// The loop ends when input runs out or when Running turns false. Running is cleared only by the
// Application.quitting handler, which the quit command ends up raising.
while (Session.Running && (line = Console.ReadLine()) != null)
{
    Console.WriteLine(Session.Command(line));
}

public static class Session
{
    /// <summary>
    /// Seconds per frame for every frame the session runs. Host scales it by Time.timeScale, so at
    /// a time scale of 0.2 a frame advances the game by 0.004 s.
    /// </summary>
    const float Step = 0.02f;
    public static bool Running { get; private set; }

    static Session()
    {
        // The handler is subscribed once, in the static constructor, so Start can be called again,
        // as the tests do, without adding more handlers.
        Application.quitting += () => Running = false;
    }

    public static void Start(string settingsFile)
    {
        // Begin empties the world and opens the settings before the scenes are registered and
        // scene 0 is built. The frame after Load runs each new behaviour's Start.
        Host.Begin(settingsFile);
        Scenes.Register();
        Host.Load(0);
        Host.Frame(Step);
        Running = true;
    }

    // Runs one command, then says what a player would see; each command but wait takes one frame,
    // and one more when it loads a scene, so that the new scene is seen after its first frame.
    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Cleared for every command, wait included, so the status lists only sounds started since
        // this command began.
        Host.Sounds.Clear();
        switch (words.FirstOrDefault())
        {
            case "play":
                // The play button gets the calls a mouse click would give: down, up, then the
                // press. The null-conditional calls turn a missing button into a no-op, for
                // example when play is typed in scene 1.
                var play = Button<PlayButtonScript>("PlayButton");
                play?.MouseDown();
                play?.MouseUp();
                play?.Pressed();
                break;
            case "quit":
                Button<PlayButtonScript>("QuitButton")?.Quit();
                break;
            case "sound":
                Button<SoundButton>("SoundButton")?.Pressed();
                break;
            case "music":
                Button<SoundButton>("MusicButton")?.Pressed();
                break;
            case "reset":
                Button<ResetHsScript>("ResetButton")?.Pressed();
                break;
            case "tap":
                Host.Tap();
                break;
            // Wait S runs round(S / 0.02) frames, so wait 0.5 runs 25, and it skips the extra
            // frame below. An S under 0.01, or a negative one, runs none. A bad or missing number
            // falls through to the help text.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int i = 0; i < Math.Round(seconds / Step); i++)
                    Host.Frame(Step);
                return Status();
            default:
                return "commands: play, quit, sound, music, reset, tap, wait S";
        }
        // The scene is read before the frame because a load a script asks for through
        // SceneManager.LoadScene is carried out at the end of that frame.
        int scene = Host.Scene;
        Host.Frame(Step);
        if (Host.Scene != scene)
            Host.Frame(Step);
        return Status();
    }

    /// <summary>
    /// Looks the name up among live objects. A missing object gives null, so the command does
    /// nothing when its button is not in the current scene.
    /// </summary>
    static T Button<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();

    /// <summary>
    /// Lines in order: the scene index, all UI texts, the sprites shown, the player and blocks when
    /// in scene 1, the panels that are out, and the sounds.
    /// </summary>
    public static string Status()
    {
        // Copied once so that every line below sees the same set of objects.
        var objects = Host.Objects.ToList();
        // The second line joins the text of every Text component, in the order the objects were
        // made, and skips objects without one.
        var lines = new List<string> { "scene " + Host.Scene, string.Join(" | ", objects.Select(g => g.GetComponent<Text>()?.text).Where(t => t != null)) };
        // An object's Image sprite is shown, or, for the object named Controller only, its
        // SpriteRenderer sprite. Other SpriteRenderer objects, such as blocks, are left out.
        var sprites = objects.Select(g => (g.name, sprite: g.GetComponent<Image>()?.sprite ?? (g.name == "Controller" ? g.GetComponent<SpriteRenderer>().sprite : null)));
        lines.Add("sprites: " + string.Join(", ", sprites.Where(s => s.sprite != null).Select(s => s.name + " " + s.sprite.name)));
        if (Host.Scene == 1)
        {
            var player = GameObject.Find("Player");
            // A destroyed Player is no longer live, so Find misses it and dead is reported. A
            // negative x counts as left, for example "alive at x -1.23 (left)".
            lines.Add(player ? "player: alive at x " + player.transform.position.x.ToString("0.00") + (player.transform.position.x < 0 ? " (left)" : " (right)") : "player: dead");
            // Blocks are listed from lowest to highest y, each with its side.
            var blocks = objects.Where(g => g.tag == "Block").OrderBy(g => g.transform.position.y);
            lines.Add("blocks: " + string.Join(", ", blocks.Select(g => (g.transform.position.x < 0 ? "left " : "right ") + g.transform.position.y.ToString("0.0"))));
        }
        // An object counts as a panel that is out when its LastScoreScript has obj 0 and its
        // RectTransform anchorMin.y is below that script's offTargetBottom. The pattern match
        // skips objects without the script.
        var panels = objects.Where(g => g.GetComponent<LastScoreScript>() is { obj: 0 } s && g.GetComponent<RectTransform>().anchorMin.y < s.offTargetBottom);
        lines.Add("out: " + string.Join(", ", panels.Select(g => g.name)));
        lines.Add("sounds: " + string.Join(", ", Host.Sounds));
        return string.Join(Environment.NewLine, lines);
    }
}
