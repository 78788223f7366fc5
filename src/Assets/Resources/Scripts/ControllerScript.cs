/*
 * Persistent singleton holding the game's shared static state: block fall speed, running score,
 * play flag, and sound and music settings. The settings properties write each change to
 * PlayerPrefs at once. Start loads the settings, seeding defaults on first run, then refreshes
 * registered sound buttons and the music player. While playing, FixedUpdate ramps speed, adds
 * survival time to the score and closes the tutorial panel after a delay; ResetController restores
 * starting values between rounds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControllerScript : MonoBehaviour
{
    //Speed variables
    static ControllerScript instance = null;
    /// <summary>
    /// Starting fall speed in world units per second; ResetController sets it back to this same
    /// 3.0.
    /// </summary>
    public static float blockSpeed = 3.0f;
    float speedFactor = 0.1f;
    /// <summary>
    /// Counts down only while playing, and ResetController does not restore it, so it runs down
    /// once per controller lifetime.
    /// </summary>
    float tutTimer = 3.0f;

    public static GameObject instruction;
    public static GameObject player;

    public static float score = 0;
    public static int lastScore = 0;
    public static bool playing = false;

    static bool sound = true;
    static bool music = true;
    /// <summary>
    /// Each SoundButton adds itself in its own Start, letting this Start refresh their icons after
    /// the saved settings load.
    /// </summary>
    public static List<GameObject> soundButtons = new List<GameObject>();
    public static bool Sound
    {
        get { return sound; }
        set
        {
            sound = value;
            // Stored as the text "true" or "false"; Start compares with "true", so any other
            // stored text reads as off.
            PlayerPrefs.SetString("Pref_Sound", value ? "true" : "false");
            PlayerPrefs.Save();
        }
    }

    public static bool Music
    {
        get { return music; }
        set
        {
            music = value;
            PlayerPrefs.SetString("Pref_Music", value ? "true" : "false");
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Works only after Awake has set instance.
    /// </summary>
    public static AudioSource MusicSource { get { return instance.GetComponent<AudioSource>(); } }



    private void Awake()
    {
        // Every copy is marked to survive scene loads, and any copy after the first destroys
        // itself, so reloading the menu scene leaves a single controller.
        DontDestroyOnLoad(gameObject);
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        if(!PlayerPrefs.HasKey("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", 0);
            PlayerPrefs.Save();
        }

        if(!PlayerPrefs.HasKey("Pref_Sound"))
        {
            Sound = true;
        }
        else
        {
            // Writes the backing field rather than the property, so loading does not save the
            // value again.
            sound = (PlayerPrefs.GetString("Pref_Sound") == "true") ? true : false;
        }

        if(!PlayerPrefs.HasKey("Pref_Music"))
        {
            Music = true;
        }
        else
        {
            music = (PlayerPrefs.GetString("Pref_Music") == "true") ? true : false;
        }
        // Buttons that started earlier are fixed here; buttons that start later read the loaded
        // values in their own Start.
        foreach (GameObject g in soundButtons)
        {
            g.GetComponent<SoundButton>().UpdateImages();
        }
        // MusicScript is expected on this same object, next to the AudioSource that MusicSource
        // returns.
        GetComponent<MusicScript>().UpdateMusicPlaying();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Runs only between PlayButtonScript.Pressed setting playing and ResetController clearing
        // it; speed rises by 0.1 per second of play.
        if (playing)
        {
            //Adding speed until player's death
            blockSpeed += (speedFactor * Time.deltaTime);

            // score counts seconds survived and stops growing once the player object is destroyed,
            // while the speed ramp continues until playing is cleared.
            if (player != null)
            {
                score += Time.deltaTime;
            }

            // After 3 s of play the registered tutorial panel is told to slide away; later steps
            // repeat that harmless call.
            if (tutTimer > 0)
                tutTimer -= Time.deltaTime;
            else if (instruction)
                instruction.GetComponent<LastScoreScript>().ExitPress();
        }
    }

    public static void ResetController()
    {
        blockSpeed = 3.0f;
        score = 0;
        playing = false;
        // Picking a fresh scheme here gives the next round's blocks and particles new colours.
        instance.GetComponent<BackgroundScript>().GenerateBackground();
    }
}
