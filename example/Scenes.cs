// The menu (build index 0) and the game (build index 1), built in code as the engine would load them.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Builders are kept by build index. Host.Load calls the one for an index, so a load of
        // index 1 runs Game.
        Host.Register(0, Menu);
        Host.Register(1, Game);
    }

    /// <summary>
    /// Each call makes a fresh Sprite that carries only a name, and the status output and the tests
    /// identify art by that name.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// The size is in local units and is multiplied by the object's localScale for overlap tests.
    /// The trigger flag turns contacts into OnTrigger messages instead of OnCollision ones.
    /// </summary>
    static BoxCollider2D Box(float width, float height, bool trigger) => new BoxCollider2D { size = new Vector2(width, height), isTrigger = trigger };

    static void Menu()
    {
        // Background, music and an AudioSource share one object, so any sound it starts shows as
        // Controller in Host.Sounds.
        Host.Make("Controller", new ControllerScript(), new BackgroundScript { color0 = Art("background0"), color1 = Art("background1"), color2 = Art("background2") }, new SpriteRenderer(), new MusicScript(), new AudioSource());
        Host.Make("PlayButton", new PlayButtonScript { normal = Art("play"), pressed = Art("playPressed") }, new Image(), new AudioSource());
        // The quit button reuses PlayButtonScript with its own art and, unlike PlayButton, has no
        // AudioSource.
        Host.Make("QuitButton", new PlayButtonScript { normal = Art("quit"), pressed = Art("quitPressed") }, new Image());
        // True builds SoundButton and false builds MusicButton. Both get all four sprites, and the
        // soundButton flag is the only difference between them.
        foreach (bool sound in new[] { true, false })
        {
            var toggle = new SoundButton { soundButton = sound, soundOn = Art("soundOn"), soundOff = Art("soundOff"), musicOn = Art("musicOn"), musicOff = Art("musicOff") };
            Host.Make(sound ? "SoundButton" : "MusicButton", toggle, new Image());
        }
        Host.Make("ResetButton", new ResetHsScript());
        Host.Make("HighScore", new ScoreScript { whichOne = 1 }, new Text());
        // The same LastScoreScript type serves a panel (obj 0, with a RectTransform) and a label
        // (obj 1, with a Text).
        Host.Make("LastScore", new LastScoreScript { obj = 0 }, new RectTransform());
        Host.Make("LastScoreText", new LastScoreScript { obj = 1 }, new Text());
    }

    // A portrait screen 5.625 units wide; a block is 22 × 0.08 = 1.76 units.
    static void Game()
    {
        // Prefabs stay out of the live list, so they get no frames or contacts and only their
        // Instantiate copies act.
        var block = Host.Prefab("Block", new BlockScript { color0 = Art("block0"), color1 = Art("block1"), color2 = Art("block2") }, new SpriteRenderer(), new Rigidbody2D(), Box(0.08f, 0.08f, false), new AudioSource());
        block.tag = "Block";
        block.transform.localScale = new Vector3(22, 22, 1);
        // Space shares the block's scale and box size, but it is a trigger, has no SpriteRenderer
        // or AudioSource, and gets no colours.
        var space = Host.Prefab("Space", new BlockScript(), new Rigidbody2D(), Box(0.08f, 0.08f, true));
        space.tag = "Space";
        space.transform.localScale = block.transform.localScale;
        var death = Host.Prefab("DeathParticle", new DeathParticleScript(), new ParticleSystem());
        var crash = Host.Prefab("CrashParticle", new CrashScript(), new ParticleSystem());

        // An orthographic size of 5 gives a view 10 units tall and 10 × 1080 / 1920 = 5.625 wide.
        // With the camera at the origin, x runs from -2.8125 to 2.8125.
        Host.Make("Main Camera", new Camera { pixelWidth = 1080, pixelHeight = 1920, orthographicSize = 5 });
        // The tag is set after Make has already called Awake, so the scripts see "Untagged" in
        // Awake and "Player" from Start on.
        Host.Make("Player", new PlayerScript { deathParticle = death, crashParticle = crash }, Box(1, 1, false), new Rigidbody2D()).tag = "Player";
        // No position is set here, so both bounds start at the origin.
        Host.Make("LeftBounds", new BoundsScript { side = 0 }, Box(1, 1, true), new AudioSource());
        Host.Make("RightBounds", new BoundsScript { side = 1 }, Box(1, 1, true), new AudioSource());
        // SpawnBox gets the block prefab twice, through SpawnBoxScript and through SpawnScript,
        // and only SpawnScript gets Space.
        Host.Make("SpawnBox", new SpawnBoxScript { blockPrefab = block }, new SpawnScript { block = block, space = space }, Box(1, 1, true));
        Host.Make("Destroyer", new DestroyBlockScript(), Box(1, 1, true));
        Host.Make("Particles", new ParticleScript { zPos = 0, color0 = new Color(1, 0.4f, 0.4f), color1 = new Color(0.4f, 1, 0.4f), color2 = new Color(0.4f, 0.4f, 1) }, new ParticleSystem());
        Host.Make("Time", new ScoreScript { whichOne = 0 }, new Text());
        // Kept so that the high-score panel can refer to the instruction panel.
        var instruction = Host.Make("Instruction", new LastScoreScript { obj = 0, TutWindow = true }, new RectTransform());
        Host.Make("LastScoreImg", new LastScoreScript { obj = 0, HsWindow = true, instruction = instruction }, new RectTransform());
        // Falls from the middle of the screen over the player before the first blocks come down.
        Host.Make("Tut", new TutScript(), new BlockScript(), new Rigidbody2D(), Box(5.625f, 1, true)).tag = "Tut";
    }
}
