/*
 * Places a screen-wide trigger strip below the bottom edge and destroys every Block, Space or Tut
 * object that falls into it, removing spawned pieces once they leave the view.
 */
using UnityEngine;

public class DestroyBlockScript : MonoBehaviour
{
    Camera cam;

    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;

        // Visible width in world units, so the strip spans the whole screen.
        float width = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, 0, 0)).x - cam.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        GetComponent<BoxCollider2D>().size = new Vector2(width, 1);

        // Centre sits 2.5 units below the bottom middle of the view; z is zeroed because
        // ScreenToWorldPoint with depth 0 returns the camera's own z.
        Vector3 pos = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth / 2f, 0, 0)) - new Vector3(0, 2.5f, 0);
        pos.z = 0;
        transform.position = pos;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Block" || other.gameObject.tag == "Space" || other.gameObject.tag == "Tut")
        {
            Destroy(other.gameObject);
        }
    }
}
