/*
 * Controls the player block, which hops between two resting spots at the bottom corners. A click
 * while at rest flips the target side and starts a move. FixedUpdate slides the block sideways
 * with a tilt until a wall trigger calls HitWall, which ends the move, spawns a crash effect and
 * snaps the block to that side's spot. Touching a Block spawns a death effect and destroys the
 * player, which stops ControllerScript's score counting.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    bool moveRight;
    bool moveLeft;
    /// <summary>
    /// Resting spots half a unit in and up from the bottom-left and bottom-right corners, computed
    /// once in Start.
    /// </summary>
    Vector3 rightPos;
    Vector3 leftPos;
    /// <summary>
    /// -1 means left and 1 right; it starts at -1 to match the left starting spot, and each click
    /// multiplies it by -1.
    /// </summary>
    int side = -1;
    public float speed = 10.0f;
    float rotateAngle = 20;

    public GameObject deathParticle;
    public GameObject crashParticle;

    // Start is called before the first frame update
    void Start()
    {
        Camera cam = Camera.main;
        // Subtracting (0.5, -0.5) moves 0.5 left and 0.5 up from the bottom-right corner.
        rightPos = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, 0, 0)) - new Vector3(0.5f, -0.5f, 0);
        rightPos.z = 0;
        leftPos = cam.ScreenToWorldPoint(new Vector3(0, 0, 0)) + new Vector3(0.5f, 0.5f, 0);
        leftPos.z = 0;

        transform.position = leftPos;

        // Registering here lets ControllerScript add score only while this object exists.
        ControllerScript.player = gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Clicks during a move are ignored, so side cannot flip again until HitWall ends the
        // current move.
        if(Input.GetMouseButtonDown(0) && !moveRight && !moveLeft)
        {
            side *= -1;
            SwitchSides();
        }
    }

    void FixedUpdate()
    {
        if (moveRight)
        {
            Vector3 pos = transform.position;
            // Each physics step moves speed times deltaTime, so 10 × 0.02 = 0.2 units with a 0.02
            // s step.
            pos.x += (speed * Time.deltaTime);
            // A negative z angle tilts the block 20 degrees clockwise while it moves right; moving
            // left uses the mirrored angle.
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -rotateAngle));
            transform.position = pos;
        }
        else if (moveLeft)
        {
            Vector3 pos = transform.position;
            pos.x -= (speed * Time.deltaTime);
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotateAngle));
            transform.position = pos;
        }
        else
        {
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
    }

    /// <summary>
    /// Only starts the move; the flag set here stays on until the matching wall calls HitWall.
    /// </summary>
    void SwitchSides()
    {
        if(side == -1)
        {
            moveLeft = true;
        }
        else if (side == 1)
        {
            moveRight = true;
        }
    }

    public void HitWall(string name)
    {
        if (name == "RightBounds")
        {
            moveRight = false;
            // The crash effect appears at the player's right edge and is turned a further 180
            // degrees about y compared with the left-wall effect.
            GameObject obj = Instantiate(crashParticle, transform.position + new Vector3(GetComponent<BoxCollider2D>().bounds.extents.x, 0, 0), Quaternion.Euler(new Vector3(0,90,0)));
            obj.transform.localRotation = Quaternion.Euler(obj.transform.localEulerAngles - new Vector3(0, 180, 0));
            // Snapping to the resting spot removes any overshoot into the wall from the last step.
            transform.position = rightPos;
        }
        else if(name == "LeftBounds")
        {
            moveLeft = false;
            Instantiate(crashParticle, transform.position - new Vector3(GetComponent<BoxCollider2D>().bounds.extents.x, 0, 0), Quaternion.Euler(new Vector3(0, 90, 0)));
            transform.position = leftPos;
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Block")
        {
            // Restores normal time, since death can happen while TutScript's slowdown is active.
            Time.timeScale = 1;
            Die();
        }
    }

    void Die()
    {
        Instantiate(deathParticle, transform.position, Quaternion.identity);
        // ControllerScript.player then compares as null, which stops score growth.
        Destroy(gameObject);
    }
}
