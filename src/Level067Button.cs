/*
 * Lets a tile swap places with an adjacent slot named "empty". Touch down attaches the
 * controller's shared colliders object to the tile and shows it; release waits 0.1 s before move.
 * move hides that probe again. If the tile overlaps an empty slot, move swaps their positions and
 * turns the line colliders off. Timed Invoke steps then turn them back on, give each object the
 * other's former parent, refresh both lines' button lists and ask the controller to check for
 * completion.
 */
using UnityEngine;

public class Level067Button : MonoBehaviour
{
    public Vector3 startPos;
    public bool isCollisedWithEmpty;
    private GameObject empty;
    private GameObject emptyObjParent;
    private GameObject buttonParent;
    private Level067Controller controller;

    // Use this for initialization
    void Start ()
    {
        startPos = this.transform.position;
        controller = FindObjectOfType<Level067Controller>().GetComponent<Level067Controller>();
    }

    void OnTouchDown(Vector2 pos)
    {
        controller.colliders.transform.parent = this.gameObject.transform;
        // A zero local position centres the probe on this tile.
        controller.colliders.transform.localPosition = Vector3.zero;
        controller.colliders.SetActive(true);
    }

    void OnTouchUp()
    {
        Invoke("move", 0.1f);
    }

    void move()
    {
        controller.colliders.SetActive(false);
        if (isCollisedWithEmpty)
        {
            controller.breakAudio.Play();
            // The tile's position is saved before the tweens so the empty slot can move to where
            // the tile was.
            Vector3 pos = this.transform.position;
            // Both old parents are saved before the two objects move under the controller;
            // setParent later swaps them.
            emptyObjParent = empty.transform.parent.gameObject;
            buttonParent = this.transform.parent.gameObject;
            this.transform.parent = controller.gameObject.transform;
            empty.transform.parent = controller.gameObject.transform;
            TweenPosition.Begin(this.gameObject, 0.05f, empty.transform.position);
            TweenPosition.Begin(empty, 0.05f, pos);
            Invoke("activateColliders", 0.1f);
            // The line colliders go off at once, which also clears their isTrueLine flags, and
            // come back 0.1 s later.
            controller.activateColliders(false);
        }
    }

    void activateColliders()
    {
        controller.activateColliders(true);
        Invoke("setParent", 0.15f);
    }

    void setParent()
    {
        this.gameObject.transform.parent = emptyObjParent.transform;
        empty.transform.parent = buttonParent.transform;
        emptyObjParent.GetComponent<Level067Line>().getButtons();
        buttonParent.GetComponent<Level067Line>().getButtons();
        Invoke("checkFinish", 0.2f);
    }

    void checkFinish()
    {
        controller.checkFinish();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("empty"))
        {
            // The most recently entered empty slot is kept; exit only clears the flag.
            empty = col.gameObject;
            isCollisedWithEmpty = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("empty"))
        {
            isCollisedWithEmpty = false;
        }
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
