/*
 * Picks one of three colour schemes at random and copies the index into the static fields used by
 * blocks and particles. It then swaps this object's background sprite to match, both on Start and
 * whenever ControllerScript.ResetController runs.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour
{
    public static int colorScheme;
    public Sprite color0;
    public Sprite color1;
    public Sprite color2;
    
    // Start is called before the first frame update
    void Start()
    {
        GenerateBackground();
    }

    public void GenerateBackground()
    { 
        // The integer overload of Random.Range excludes its upper bound, so the index is 0, 1 or
        // 2, one per sprite branch below.
        colorScheme = Random.Range(0, 3);
        // Blocks and particles read these copies only in their own Start, so a new value affects
        // objects created after this call.
        BlockScript.colorScheme = colorScheme;
        ParticleScript.colorScheme = colorScheme;
        if(colorScheme == 0)
        {
            GetComponent<SpriteRenderer>().sprite = color0;
        }
        else if(colorScheme == 1)
        {
            GetComponent<SpriteRenderer>().sprite = color1;
        }
        else if(colorScheme == 2)
        {
            GetComponent<SpriteRenderer>().sprite = color2;
        }
    }
}
