/*
 * Keeps this object's AudioSource in line with the music setting: it starts the track when music
 * is on and not already playing, and stops it otherwise.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour
{
    AudioSource audiosource;

    // Start is called before the first frame update
    void Start()
    {
        audiosource = GetComponent<AudioSource>();
        UpdateMusicPlaying();
    }

    public void UpdateMusicPlaying()
    {
        // If ControllerScript.Start calls this before this Start has run, the field is still null
        // and nothing happens; this Start's own call then applies the setting.
        if(audiosource != null)
        {
            if(ControllerScript.Music)
            {
                // Checked so that a repeat call does not restart a track already playing.
                if(!audiosource.isPlaying)
                    audiosource.Play();
            }
            else
            {
                audiosource.Stop();
            }
        }
    }
}
