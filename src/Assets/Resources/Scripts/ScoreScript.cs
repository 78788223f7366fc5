using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreScript : MonoBehaviour
{
    Text txt;

    public int whichOne;

    // Start is called before the first frame update
    void Start()
    {
        txt = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // 0 shows the rounded run time; any other value shows the saved high score.
        if(whichOne == 0)
        {
            txt.text = "Time: " + Mathf.Round(ControllerScript.score).ToString();
        }
        else
        {
            txt.text = "High Score: " + PlayerPrefs.GetInt("HighScore").ToString();
        }
    }
}
