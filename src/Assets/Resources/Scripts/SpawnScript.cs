/*
 * Generates an endless chain of blocks that switches between the left and right screen edges.
 * Begin computes the two edge positions and spawns the first block. After that, each Block or
 * Space piece entering this trigger causes the next piece to be spawned one strip height above it,
 * so the chain keeps itself going. A random draw decides whether the next block stays on the
 * current side or a Space piece starts the other side.
 */
using UnityEngine;

public class SpawnScript : MonoBehaviour
{
    public GameObject block;
    public GameObject space;

    int side; //1 is RIGHT, 0 is LEFT
    int tempSide;
    /// <summary>
    /// Block centres flush with each screen edge, one strip height above this object's centre.
    /// </summary>
    public Vector3 leftSide;
    public Vector3 rightSide;
    
    public void Begin()
    {
        //Calculate leftside and rightside positions depending on size of block
        leftSide = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x + (block.transform.localScale.x * 0.08f)/2, transform.position.y + GetComponent<BoxCollider2D>().size.y, 0);
        rightSide = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, 0, 0)).x - (block.transform.localScale.x * 0.08f)/2, transform.position.y + GetComponent<BoxCollider2D>().size.y, 0);

        //Random first side to spawn on
        side = Random.Range(0, 2);
        if(side == 0)
        {
            Instantiate(block, leftSide, Quaternion.identity);
        }
        else
        {
            Instantiate(block, rightSide, Quaternion.identity);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Block")
        {
            // Each block has an even chance of continuing on the same side.
            tempSide = Random.Range(0, 2);
            if(tempSide == side)
            {
                // Stacked directly above the triggering block, so a block entering at y 5.0 with
                // strip height 0.8 gets a follower at 5.8.
                Vector3 newPos = other.gameObject.transform.position + new Vector3(0, GetComponent<BoxCollider2D>().size.y, 0);
                Instantiate(block, newPos, Quaternion.identity);
            }
            else
            {
                // Stored so that later draws compare against the new side.
                side = tempSide;
                if(side == 0)
                {
                    Vector3 newPos = leftSide;
                    // A switch puts a Space piece on the new side 1.5 strip heights up; when it
                    // enters the trigger, the Space branch below spawns the next block above it.
                    newPos.y = other.gameObject.transform.position.y + (GetComponent<BoxCollider2D>().size.y) * 1.5f;
                    Instantiate(space, newPos, Quaternion.identity);
                }
                else
                {
                    Vector3 newPos = rightSide;
                    newPos.y = other.gameObject.transform.position.y + (GetComponent<BoxCollider2D>().size.y) * 1.5f;
                    Instantiate(space, newPos, Quaternion.identity);
                }
            }
        }
        else if(other.gameObject.tag == "Space")
        {
            // A Space piece always continues with a block on its own side.
            Vector3 newPos = other.gameObject.transform.position + new Vector3(0, GetComponent<BoxCollider2D>().size.y, 0);
            Instantiate(block, newPos, Quaternion.identity);
        }
    }
}
