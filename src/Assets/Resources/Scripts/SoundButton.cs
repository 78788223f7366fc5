/*
 * Toggle button for sound effects (soundButton true) or music. Start registers the button with
 * ControllerScript and shows the current state. Pressed flips the matching setting, which
 * ControllerScript saves, and updates the icon. For music it also starts or stops the controller's
 * AudioSource directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{
    public bool soundButton;
    public Sprite soundOn;
    public Sprite soundOff;
    public Sprite musicOn;
    public Sprite musicOff;

    Image img;
    AudioSource musicObj;
    
    // Start is called before the first frame update
    void Start()
    {
        img = GetComponent<Image>();
        // Cached once; this needs the controller singleton to have run Awake before this button
        // starts.
        musicObj = ControllerScript.MusicSource;
        //add button to list
        ControllerScript.soundButtons.Add(gameObject);
        UpdateImages();
    }

    /// <summary>
    /// Only reads the current settings and sets the matching icon, so the controller can call it at
    /// any time after this Start.
    /// </summary>
    public void UpdateImages()
    {
        if(soundButton)
        {
            if(ControllerScript.Sound)
            {
                img.sprite = soundOn;
            }
            else
            {
                img.sprite = soundOff;
            }
        }
        else
        {
            if(ControllerScript.Music)
            {
                img.sprite = musicOn;
            }
            else
            {
                img.sprite = musicOff;
            }
        }
    }

    public void Pressed()
    {
        if(soundButton)
        {
            // The setter saves the new value to PlayerPrefs, so the choice survives a restart.
            ControllerScript.Sound = !ControllerScript.Sound;

            if(ControllerScript.Sound)
            {
                img.sprite = soundOn;
            }
            else
            {
                img.sprite = soundOff;
            }
        }
        else
        {
            ControllerScript.Music = !ControllerScript.Music;
            if(!ControllerScript.Music)
            {
                // Acts on the controller's music source directly; the setter has already saved the
                // new value.
                musicObj.Stop();
                img.sprite = musicOff;
            }
            else
            {
                musicObj.Play();
                img.sprite = musicOn;
            }
        }
    }
}
