/*
 * Sizes a trigger strip across the screen just above the top edge, with a height taken from the
 * block prefab. It then starts SpawnScript, which reads the collider size and position set here.
 */
using UnityEngine;

public class SpawnBoxScript : MonoBehaviour
{
    Camera cam;
    public GameObject blockPrefab;

    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;
        float width = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, 0, 0)).x - cam.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        // The strip height is the prefab's x scale times 0.08, so a scale of 10 gives 0.8 units;
        // SpawnScript uses the same product as the block width.
        float height = blockPrefab.transform.localScale.x * 0.08f;
        GetComponent<BoxCollider2D>().size = new Vector2(width, height);

        // The centre is half a strip above the top edge, so the strip's bottom face lies on the
        // edge.
        Vector3 pos = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth / 2f, cam.pixelHeight, 0)) + new Vector3(0, height * 0.5f, 0);
        pos.z = 0;
        transform.position = pos;

        // Called last because Begin reads this object's position and collider size.
        GetComponent<SpawnScript>().Begin();
    }
}
