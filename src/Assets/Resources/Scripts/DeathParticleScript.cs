/*
 * Runs after the player dies. Start saves a beaten high score at once and slides in the high-score
 * panel. After timer seconds the rounded score becomes the last score, the controller is reset and
 * scene 0 is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathParticleScript : MonoBehaviour
{
    public float timer = 3;
    int myScore;

    // Start is called before the first frame update
    void Start()
    {
        // Rounds to the nearest whole second, so 12.6 s becomes 13, matching the rounding used in
        // the later save.
        myScore = Mathf.RoundToInt(ControllerScript.score);
        if(myScore > PlayerPrefs.GetInt("HighScore"))
        {
            // A GameObject named LastScoreImg with LastScoreScript must exist in the scene for
            // this lookup.
            GameObject.Find("LastScoreImg").GetComponent<LastScoreScript>().Activate();
            PlayerPrefs.SetInt("HighScore", myScore);
            PlayerPrefs.Save();
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (timer > 0)
            timer -= Time.deltaTime;
        else
        {
            int score = Mathf.RoundToInt(ControllerScript.score);
            if(score > PlayerPrefs.GetInt("HighScore"))
            {
                PlayerPrefs.SetInt("HighScore", score);
                PlayerPrefs.Save();
            }
            // Stored so the menu's last-score label and panel can show it.
            ControllerScript.lastScore = score;
            // Resetting before the load means the menu scene starts with playing false and speed
            // back at 3.
            ControllerScript.ResetController();

            SceneManager.LoadScene(0);
        }
    }
}
