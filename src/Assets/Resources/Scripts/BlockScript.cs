/*
 * Drives one falling obstacle. On Start a Block-tagged object takes the sprite for the shared
 * colour index. Every physics step sets its velocity straight down at the controller's current
 * block speed. Touching the player plays its sound when sound is enabled.
 */
using UnityEngine;

public class BlockScript : MonoBehaviour
{
    float speed;
    public static int colorScheme;
    public Sprite color0;
    public Sprite color1;
    public Sprite color2;

    // Start is called before the first frame update
    void Start()
    {
        // Only Block-tagged objects are recoloured; any other tag keeps the sprite it already has.
        if(gameObject.tag == "Block")
        {
            if(colorScheme == 0)
            {
                GetComponent<SpriteRenderer>().sprite = color0;
            }
            else if (colorScheme == 1)
            {
                GetComponent<SpriteRenderer>().sprite = color1;
            }
            else if (colorScheme == 2)
            {
                GetComponent<SpriteRenderer>().sprite = color2;
            }
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Speed is read again every step, so the controller's ramp also reaches blocks already
        // falling; after 10 s of play the speed is 3 + 0.1 × 10 = 4 units per second instead of 3.
        speed = ControllerScript.blockSpeed;
        GetComponent<Rigidbody2D>().velocity = Vector2.down * speed;
    }


    private void OnCollisionEnter2D(Collision2D other)
    {
        // Both tags are checked, so only a Block hitting the player plays a sound.
        if(other.gameObject.tag == "Player" && gameObject.tag == "Block")
        {
            if(ControllerScript.Sound)
                GetComponent<AudioSource>().Play();
        }
    }
}
