/*
 * Handles menu button events. Pressed plays a click when sound is on, loads scene 1 and marks the
 * game as playing. MouseDown and MouseUp swap between the pressed and normal sprites, and Quit
 * closes the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayButtonScript : MonoBehaviour
{
    Image img;
    public Sprite normal;
    public Sprite pressed;
    
    // Start is called before the first frame update
    void Start()
    {
        img = GetComponent<Image>();
        img.sprite = normal;
    }

    public void Pressed()
    {
        if(ControllerScript.Sound)
            GetComponent<AudioSource>().Play();
        // LoadScene completes later, not during this call, so setting playing on the next line
        // still takes effect before the game scene updates.
        SceneManager.LoadScene(1);
        ControllerScript.playing = true;
    }

    public void MouseDown()
    {
        img.sprite = pressed;
    }

    public void MouseUp()
    {
        img.sprite = normal;
    }

    public void Quit()
    {
        Application.Quit();
    }
}
