/*
 * Runs one piece of a jump-and-remove board puzzle. A touch lifts the piece, and on release the
 * code checks whether it landed on a free point about one step from home. If so, a probe object is
 * set halfway and finds the piece being jumped. OnTriggerEnter2D fills currentPoint, emptyPoint
 * and arrHasPos while the piece moves, and OnTouchUp reads them. getCenterPoint runs 0.1 s later,
 * once the probe's triggers have had time to fire, and then either removes the jumped piece
 * through deleteItem or sends this piece home.
 */
using System.Collections;
using UnityEngine;

public class Level025Circle : MonoBehaviour
{

    public ArrayList arrDeletedItems = new ArrayList();
    /// <summary>
    /// Candidate landings seen during this drag: free points 0.7 to 1.3 from startPos, each added
    /// once, emptied on every release.
    /// </summary>
    public ArrayList arrHasPos = new ArrayList();

    private Vector3 startPos;
    private Vector3 startScale;
    public GameObject emptyPoint;
    public GameObject deleteObj;
    public GameObject collider;
    public GameObject currentPoint;

    private Level025Controller controller;

    private void Start()
    {
        startPos = transform.localPosition;
        startScale = transform.localScale;
        controller = FindObjectOfType<Level025Controller>().GetComponent<Level025Controller>();
    }

    void OnTouchDown(Vector2 pos)
    {
        TweenScale.Begin(gameObject, 0.1f, new Vector3(transform.localScale.x + 0.1f, transform.localScale.y + 0.1f, transform.localScale.z));
        controller.clickAudio.Play();

        TweenPosition.Begin(gameObject, 0f, gameObject.transform.localPosition + new Vector3(0f, 0f, -0.1f));
        // The child "colliders" object is live for 0.1 s only; disableColliders switches it off
        // again.
        gameObject.transform.Find("colliders").gameObject.SetActive(true);
        Invoke("disableColliders", 0.1f);
    }

    private void disableColliders()
    {
        gameObject.transform.Find("colliders").gameObject.SetActive(false);
    }
    void OnTouchUp()
    {
        var isPos = false;
        TweenScale.Begin(gameObject, 0.1f, startScale);


        if (emptyPoint != null)
        {
            if (emptyPoint.name.Contains("point"))
            {
                // A release counts as a landing only within 0.3 of emptyPoint, and only if a point
                // with the same name is in arrHasPos.
                if (Vector3.Distance(emptyPoint.transform.localPosition, gameObject.transform.localPosition) < 0.3f)
                {
                    for (var i = 0; i < arrHasPos.Count; i++)
                    {
                        if ((arrHasPos[i] as GameObject).name == emptyPoint.name)
                        {
                            // The probe goes halfway between target and home, onto the jumped
                            // point: startPos (0,0,-0.1) and emptyPoint (1,0,0) put it at
                            // (0.5,0,-0.05).
                            collider.transform.localPosition = Vector3.Lerp(emptyPoint.transform.localPosition, startPos, 0.5f);
                            Invoke("getCenterPoint", 0.1f);
                            isPos = true;
                        }
                    }
                }
            }
        }

        // No valid landing: the piece slides home in 0.2 s. The points are reset (flags cleared)
        // and switched back on at 0.23 s, after the slide.
        if (!isPos)
        {
            TweenPosition.Begin(gameObject, 0.2f, startPos);
            controller.disableColliders();
            Invoke("enablePointCollider", 0.23f);
        }
        arrHasPos.Clear();
    }

    private void disablePointCollider()
    {
        controller.disableColliders();
    }

    private void enablePointCollider()
    {
        controller.enableColliders();
    }
    private void getCenterPoint()
    {
        controller.bigCollider.SetActive(true);
        deleteObj = null;

        var arrItems = collider.GetComponent<Level025Collider>().arrDelItems;
        for (var i = 0; i < arrItems.Count; i++)
        {

            // A point the probe reached that is held by a different piece names the piece to
            // remove, and that point's flag is cleared. If several points match, the last one
            // wins.
            if ((arrItems[i] as GameObject).GetComponent<Level025Point>().isCollised && ((arrItems[i] as GameObject).GetComponent<Level025Point>().collisionObj).name != this.gameObject.name)
            {
                deleteObj = (arrItems[i] as GameObject).GetComponent<Level025Point>().collisionObj;
                (arrItems[i] as GameObject).GetComponent<Level025Point>().isCollised = false;
            }
        }

        if (deleteObj != null)
        {
            // Home becomes the landing point, 0.1 in front of it in z, as pieces are spawned.
            startPos = emptyPoint.transform.localPosition + new Vector3(0f, 0f, -0.1f);
            TweenScale.Begin(deleteObj, 0.2f, Vector3.zero);
            controller.magicAudio.Play();
            Invoke("deleteItem", 0.21f);
            // The point left behind is freed.
            currentPoint.gameObject.GetComponent<Level025Point>().isCollised = false;
            currentPoint = emptyPoint;
        }
        else
        {
            controller.bigCollider.SetActive(false);
            controller.disableColliders();
            Invoke("enablePointCollider", 0.23f);
        }

        // The probe list is emptied and the probe is parked at (5,5) until the next jump; the
        // final tween goes to the new home after a removal, or to the old one otherwise.
        collider.GetComponent<Level025Collider>().arrDelItems.Clear();
        collider.transform.position = new Vector3(5f, 5f);
        TweenPosition.Begin(gameObject, 0.2f, startPos);
    }

    /// <summary>
    /// Runs 0.21 s after the shrink starts, so the removed piece is already at zero scale when it
    /// is hidden.
    /// </summary>
    private void deleteItem()
    {
        deleteObj.SetActive(false);
        enablePointCollider();
        controller.bigCollider.SetActive(false);

        controller.checkFinish();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("point"))
        {
            if (!col.gameObject.GetComponent<Level025Point>().isCollised)
            {
                // Within 0.1 of the piece in the plane means the piece is resting on this point; z is
                // left out, as a resting piece lies 0.1 in front of its point.
                if (Vector2.Distance(col.gameObject.transform.localPosition, gameObject.transform.localPosition) < 0.1f)
                {
                    currentPoint = col.gameObject;
                }
                else
                {
                    // A free point more than 0.5 from home becomes the drop target; the last such
                    // point entered wins.
                    if (Vector3.Distance(col.gameObject.transform.localPosition, startPos) > 0.5f)
                    {
                        emptyPoint = col.gameObject;
                    }
                }
            }

            if (!col.gameObject.GetComponent<Level025Point>().isCollised)
            {
                // Order matters: a free point within 0.5 is marked as held by this piece first, so
                // the band check below skips it.
                if (Vector3.Distance(col.gameObject.transform.position, gameObject.transform.position) < 0.5f)
                {
                    col.gameObject.GetComponent<Level025Point>().isCollised = true;
                    col.gameObject.GetComponent<Level025Point>().collisionObj = this.gameObject;
                }
            }

            if (Vector3.Distance(col.gameObject.transform.localPosition, startPos) > 0.7f && Vector3.Distance(col.gameObject.transform.localPosition, startPos) < 1.3f)
            {
                if (!col.gameObject.GetComponent<Level025Point>().isCollised)
                {
                    if (!arrHasPos.Contains(col.gameObject))
                    {
                        arrHasPos.Add(col.gameObject);
                    }
                }
            }
        }
    }

    private void Update()
    {
        
    }
}
