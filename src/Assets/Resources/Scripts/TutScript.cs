/*
 * Tutorial trigger: while the player is inside, game time runs at a fifth of normal speed and the
 * Instruction panel slides in. Leaving restores normal time and slides the panel out.
 */
using UnityEngine;

public class TutScript : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            Time.timeScale = 0.2f;
            // The panel is looked up by name each time, so a GameObject named Instruction with
            // LastScoreScript must exist in the scene.
            GameObject.Find("Instruction").GetComponent<LastScoreScript>().Activate();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Time.timeScale = 1;
            GameObject.Find("Instruction").GetComponent<LastScoreScript>().ExitPress();
        }
    }
}
