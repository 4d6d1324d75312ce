/*
 * Drives one draggable piece by tracking trigger contact with objects named "01" to "07", "desk",
 * names containing "border" and names containing this piece's own name (its matching spot). On
 * touch down it plays a click, grows and draws in front. On release it either tweens back to its
 * start scale and position or stays, snapping onto its matching spot when over it. Both release
 * and a 90 degree rotation ask the controller to test for completion after a short delay.
 */
using UnityEngine;

public class Level065Objects : MonoBehaviour
{
    /// <summary>
    /// Captured in Start from local values; a rejected release tweens back to them.
    /// </summary>
    private Vector3 startScale;
    private Vector3 startPos;
    public bool isCollised;
    public bool isCollisedWithDesk;
    public bool isCollisedWithBorder;
    public bool isStartPos;
    public bool isCollisedWithTreePos;
    private GameObject collisedObj;

    private Level065Controller controller;

    // Use this for initialization
    void Start ()
    {
        controller = GameObject.FindObjectOfType<Level065Controller>().GetComponent<Level065Controller>();
        startScale = this.transform.localScale;
        startPos = this.transform.localPosition;
	}

    void OnTouchDown(Vector2 pos)
    {
        controller.clickAudio.Play();
        TweenScale.Begin(this.gameObject, 0.1f, new Vector3(1.25f, 1.25f,0.94f));
        GetComponent<SpriteRenderer>().sortingOrder = 1;
    }

    void OnTouchUp()
    {
        // Any one of three cases rejects the drop: overlapping a numbered object, being off the
        // desk, or touching a border.
        if (isCollised || !isCollisedWithDesk || isCollisedWithBorder)
        {
            TweenScale.Begin(this.gameObject, 0.1f, startScale);
            TweenPosition.Begin(this.gameObject, 0.1f, startPos);
            isStartPos = true;
        }
        else
        {
            isStartPos = false;
            // The item snaps onto its matching spot, which a numbered object entered while over it
            // does not replace in collisedObj.
            if (isCollisedWithTreePos)
            {
                TweenPosition.Begin(this.gameObject, 0.2f, collisedObj.transform.localPosition);
            }
        }
        GetComponent<SpriteRenderer>().sortingOrder = 0;
        controller.clickAudio.Play();
        // The check runs 0.15 s after release, when the 0.1 s return tweens have finished.
        Invoke("checkFinish", 0.15f);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The branches are separate ifs, not else-if, so one collider can set several flags; a
        // numbered object whose name contains this piece's name also counts as its matching spot.
        if (col.gameObject.name == "01" || col.gameObject.name == "02" || col.gameObject.name == "03" || col.gameObject.name == "04" || col.gameObject.name == "05" || col.gameObject.name == "06" || col.gameObject.name == "07")
        {
            isCollised = true;
            if (!isCollisedWithTreePos) collisedObj = col.gameObject;
        }
        if (col.gameObject.name == "desk")
        {
            isCollisedWithDesk = true;
        }
        if (col.gameObject.name.Contains("border"))
        {
            isCollisedWithBorder = true;
        }
        // Any name containing this piece's name matches, including an object with exactly the same
        // name.
        if (col.gameObject.name.Contains(this.gameObject.name))
        {
            isCollisedWithTreePos = true;
            collisedObj = col.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name == "01" || col.gameObject.name == "02" || col.gameObject.name == "03" || col.gameObject.name == "04" || col.gameObject.name == "05" || col.gameObject.name == "06" || col.gameObject.name == "07")
        {
            // One flag, not a count: leaving any numbered object clears it even if another still
            // overlaps.
            isCollised = false;
        }
        if (col.gameObject.name == "desk")
        {
            isCollisedWithDesk = false;
        }
        if (col.gameObject.name.Contains("border"))
        {
            isCollisedWithBorder = false;
        }
        if (col.gameObject.name.Contains(this.gameObject.name))
        {
            // collisedObj keeps its last value on exit; only the flag is read before it is used.
            isCollisedWithTreePos = false;
        }
    }

    public void rotateObj()
    {
        // Adds 90 degrees to z each call, e.g. 270 becomes 360, the same facing as 0.
        gameObject.transform.rotation = Quaternion.Euler(new Vector3(0,0, transform.rotation.eulerAngles.z + 90f));
        Invoke("checkFinish", 0.1f);
    }

    /// <summary>
    /// Exists so Invoke can call the controller by method name after a delay.
    /// </summary>
    public void checkFinish()
    {
        controller.checkFinish();
    }

    // Update is called once per frame
    void Update ()
    {
        
    }
}
