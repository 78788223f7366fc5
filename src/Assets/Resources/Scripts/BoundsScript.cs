/*
 * Sizes and places a wall trigger just outside the left or right screen edge, then reports when
 * the player touches it. Start stretches the collider to the full visible height. The trigger
 * handler passes this object's name to PlayerScript.HitWall, which acts only on the names
 * LeftBounds and RightBounds.
 */
using UnityEngine;

public class BoundsScript : MonoBehaviour
{
    public int side;
    Camera cam;
    
    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;

        // World height of the view, taken as the difference between the world y of the top and
        // bottom pixel rows.
        float height = cam.ScreenToWorldPoint(new Vector3(0, cam.pixelHeight, 0)).y - cam.ScreenToWorldPoint(new Vector3(0, 0, 0)).y;
        GetComponent<BoxCollider2D>().size = new Vector2(1, height);
        Vector3 newPos = new Vector3(0, 0, 0);
        newPos.y = cam.ScreenToWorldPoint(new Vector3(0, cam.pixelHeight / 2f, 0)).y;

        // side 0 is the left wall and 1 the right; any other value leaves x at 0. With a collider
        // 1 unit wide, the 0.55 offset puts the inner face 0.05 units beyond the edge.
        if (side == 0)
        {
            newPos.x = cam.ScreenToWorldPoint(new Vector3(0, 0, 0)).x - 0.55f;
        }
        else if(side == 1)
        {
            newPos.x = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, 0, 0)).x + 0.55f;
        }

        transform.position = newPos;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.name == "Player")
        {
            // HitWall branches on this object's name, so the wall objects must be named LeftBounds
            // or RightBounds.
            other.gameObject.GetComponent<PlayerScript>().HitWall(gameObject.name);
            if(ControllerScript.Sound)
                GetComponent<AudioSource>().Play();
        }
    }
}
