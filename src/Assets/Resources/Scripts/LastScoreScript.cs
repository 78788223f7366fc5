/*
 * Drives a sliding UI panel or a last-score label. With obj 0, the vertical anchors move each
 * frame toward a target band or back to a starting band, depending on the activate flag. With obj
 * 1, the attached Text shows ControllerScript.lastScore. The same component serves the last-score,
 * high-score (HsWindow) and tutorial (TutWindow) panels, and other scripts open or close them
 * through Activate and ExitPress.
 */
using UnityEngine;
using UnityEngine.UI;

public class LastScoreScript : MonoBehaviour
{
    /// <summary>
    /// Anchor heights as fractions of the parent: the starting band is 0.85 to 0.95 and the target
    /// band 0.75 to 0.85, so showing lowers both anchors by 0.1.
    /// </summary>
    public float offTargetBottom = 0.85f;
    public float offTargetTop = 0.95f;
    public float onTargetBottom = 0.75f;
    public float onTargetTop = 0.85f;
    /// <summary>
    /// 0 makes this a sliding panel and 1 a last-score text; other values do nothing in Update.
    /// </summary>
    public int obj;
    public bool HsWindow;
    public bool TutWindow;
    public GameObject instruction;

    RectTransform myRect;
    Text txt;
    bool activate = false;

    // Start is called before the first frame update
    void Start()
    {
        // The last-score panel opens by itself only once a round has left a nonzero last score;
        // the high-score panel waits for Activate, and the tutorial panel always opens.
        if (ControllerScript.lastScore != 0 && HsWindow == false)
            activate = true;
        if (TutWindow)
            activate = true;
        myRect = GetComponent<RectTransform>();
        txt = GetComponent<Text>();
        // Only panels are put in the starting band; the x anchors span the full width.
        if (obj == 0)
        {
            myRect.anchorMin = new Vector2(0, offTargetBottom);
            myRect.anchorMax = new Vector2(1, offTargetTop);
        }

        // Registers itself so ControllerScript can close it when its tutorial timer expires.
        if (TutWindow)
            ControllerScript.instruction = gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if(obj == 0)
        {
            if (activate)
            {
                //Setting it out on screen
                if (myRect.anchorMin.y > onTargetBottom)
                {
                    Vector2 pos = myRect.anchorMin;
                    // Moves 0.5 anchor units per second, or 1 for the tutorial panel, so the 0.1
                    // travel takes 0.2 s or 0.1 s of game time; deltaTime is scaled, so
                    // TutScript's 0.2 time scale slows it too.
                    pos.y -= Time.deltaTime * 0.5f;
                    if (TutWindow)
                    {
                        pos.y -= (Time.deltaTime * 0.5f);
                    }
                    myRect.anchorMin = pos;
                }
                if (myRect.anchorMax.y > onTargetTop)
                {
                    Vector2 pos = myRect.anchorMax;
                    pos.y -= Time.deltaTime * 0.5f;
                    if (TutWindow)
                    {
                        pos.y -= (Time.deltaTime * 0.5f);
                    }
                    myRect.anchorMax = pos;
                }
            }
            else
            {
                //Pulling it back in
                if (myRect.anchorMin.y < offTargetBottom)
                {
                    // Moving back up runs at the same rate until each anchor reaches its starting
                    // value.
                    Vector2 pos = myRect.anchorMin;
                    pos.y += Time.deltaTime * 0.5f;
                    if (TutWindow)
                    {
                        pos.y += (Time.deltaTime * 0.5f);
                    }
                    myRect.anchorMin = pos;
                }
                if (myRect.anchorMax.y < offTargetTop)
                {
                    Vector2 pos = myRect.anchorMax;
                    pos.y += Time.deltaTime * 0.5f;
                    if (TutWindow)
                    {
                        pos.y += (Time.deltaTime * 0.5f);
                    }
                    myRect.anchorMax = pos;
                }
            }

            // Clamps so the slide down stops exactly on the target band: anchorMin at 0.752
            // stepping by 0.008 would reach 0.744 and is set back to 0.75.
            if (myRect.anchorMin.y < onTargetBottom)
            {
                Vector2 pos = myRect.anchorMin;
                pos.y = onTargetBottom;
                myRect.anchorMin = pos;
            }
            if (myRect.anchorMax.y < onTargetTop)
            {
                Vector2 pos = myRect.anchorMax;
                pos.y = onTargetTop;
                myRect.anchorMax = pos;
            }

            // A zero sizeDelta makes the rect fill exactly the area between its anchors.
            GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        }
        if(obj == 1)
        {
            // Rewritten every frame, so the label follows lastScore without any notification.
            string text = ControllerScript.lastScore.ToString();
            txt.text = "Last Score: " + text;
        }
    }

    public void ExitPress()
    {
        // Only clears the flag; Update slides the panel back over the following frames.
        activate = false;
    }

    public void Activate()
    {
        // The linked panel is closed first, so the two are not shown together.
        if(instruction != null)
            instruction.GetComponent<LastScoreScript>().ExitPress();
        activate = true;
    }
}
