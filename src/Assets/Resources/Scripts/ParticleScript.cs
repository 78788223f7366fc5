/*
 * Stretches a particle emitter across the top of the screen. For emitters placed in front (zPos
 * below 1), it also tints the particles with the colour for the scheme index set by
 * BackgroundScript.
 */
using UnityEngine;

public class ParticleScript : MonoBehaviour
{
    public Camera cam;
    public float zPos;
    public static int colorScheme;
    public Color color0;
    public Color color1;
    public Color color2;

    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;
        
        // Visible width in world units, used below as the x scale.
        float width = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, 0, 0)).x - cam.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        // 0.8 units below the top centre of the view; pixelWidth / 2 is integer division, so half
        // a pixel is dropped on odd widths.
        Vector3 pos = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth / 2, cam.pixelHeight, 0)) - new Vector3(0, 0.8f, 0);
        pos.z = zPos;
        transform.position = pos;
        transform.localScale = new Vector3(width, 1, 1);
        // Emitters at z 1 or beyond keep the colour they already have.
        if(zPos < 1)
        {
            if(colorScheme == 0)
            {
                // main returns a struct that forwards to the particle system, so setting
                // startColor on this local copy still changes the system.
                var particleMain = GetComponent<ParticleSystem>().main;
                particleMain.startColor = color0;
            }
            else if(colorScheme == 1)
            {
                var particleMain = GetComponent<ParticleSystem>().main;
                particleMain.startColor = color1;
            }
            else if(colorScheme == 2)
            {
                var particleMain = GetComponent<ParticleSystem>().main;
                particleMain.startColor = color2;
            }
        }
    }
}
