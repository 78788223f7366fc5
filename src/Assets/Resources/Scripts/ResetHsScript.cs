/*
 * Button handler that sets the stored high score back to 0 and saves it at once.
 */
using UnityEngine;

public class ResetHsScript : MonoBehaviour
{
    public void Pressed()
    {
        PlayerPrefs.SetInt("HighScore", 0);
        PlayerPrefs.Save();
    }
}
