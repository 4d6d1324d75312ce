/*
 * Moves a chain of balls like a snake: the swiped ball steps 0.68 units and each ball in
 * arrOtherBall takes the previous position of the one ahead of it. A swipe pushes the box collider
 * half a unit in that direction and schedules move() 0.1 s later. If the shifted collider has
 * touched a wall or coloured block by then, the move is cancelled. After a move, setPreviousPos
 * records every ball's new position, re-arms the controller's finish points and asks the
 * controller to check for a finish.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level051Ball : MonoBehaviour
{
    /// <summary>
    /// Followers in order: index 0 follows this ball, and each later one follows the one before it.
    /// </summary>
    public GameObject[] arrOtherBall;
    public bool isCollisedWithLunka;

    /// <summary>
    /// Set by trigger contact with a blocking object while the collider is offset toward the swipe.
    /// </summary>
    bool isCollised;
    bool isSwipeLeft;
    bool isSwipeRight;
    bool isSwipeDown;
    bool isSwipeUp;

    /// <summary>
    /// Position before the next move; followers tween to their leader's value, so it must equal the
    /// settled position, which setPreviousPos ensures.
    /// </summary>
    public Vector3 previousPos;
    public Vector3 startPos;

    Level051Controller controller;

    void Start()
    {
        previousPos = transform.localPosition;
        startPos = transform.localPosition;
        controller = GameObject.Find("Items").GetComponent<Level051Controller>();
    }

    public void swipeLeft()
    {
        // The 0.5 offset probes half a unit ahead, so trigger events can set isCollised before
        // move() runs.
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(-0.5f, 0);
        Invoke("move", 0.1f);
        isSwipeLeft = true;
        controller.screenCollider.SetActive(true);
    }
    public void swipeRight()
    {
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0.5f, 0);
        controller.screenCollider.SetActive(true);
        Invoke("move", 0.1f);
        isSwipeRight = true;
    }
    public void swipeUp()
    {
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.5f);
        controller.screenCollider.SetActive(true);
        Invoke("move", 0.1f);
        isSwipeUp = true;
    }
    public void swipeDown()
    {
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0, -0.5f);
        Invoke("move", 0.1f);
        controller.screenCollider.SetActive(true);
        isSwipeDown = true;
    }

    void move()
    {
        // Blocked: the probe is pulled back and the screen collider switched off without any
        // movement.
        if (isCollised)
        {
            gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0);
            controller.screenCollider.SetActive(false);
        }
        else
        {
            controller.swipeAudio.Play();

            if (isSwipeLeft)
            {
                TweenPosition.Begin(gameObject, 0.1f, new Vector3(transform.localPosition.x - 0.68f, transform.localPosition.y, startPos.z));
            }
            if (isSwipeRight)
            {
                TweenPosition.Begin(gameObject, 0.1f, new Vector3(transform.localPosition.x + 0.68f, transform.localPosition.y, startPos.z));
            }
            if (isSwipeUp)
            {
                TweenPosition.Begin(gameObject, 0.1f, new Vector3(transform.localPosition.x, transform.localPosition.y + 0.68f, startPos.z));
            }
            if (isSwipeDown)
            {
                TweenPosition.Begin(gameObject, 0.1f, new Vector3(transform.localPosition.x, transform.localPosition.y - 0.68f, startPos.z));
            }

            // Example: head at A, followers at B and C with previousPos equal to those positions;
            // swiping right sends the head to A plus 0.68 on x, the first follower to A and the
            // second to B.
            for (int i = 0; i < arrOtherBall.Length; i++)
            {
                if (i == 0)
                {
                    TweenPosition.Begin(arrOtherBall[i], 0.1f, new Vector3(gameObject.GetComponent<Level051Ball>().previousPos.x, gameObject.GetComponent<Level051Ball>().previousPos.y, startPos.z));
                }
                else
                {
                    TweenPosition.Begin(arrOtherBall[i], 0.1f, new Vector3(arrOtherBall[i - 1].GetComponent<Level051Ball>().previousPos.x, arrOtherBall[i - 1].GetComponent<Level051Ball>().previousPos.y, startPos.z));
                }
            }
            // 0.15 s falls after the 0.1 s tweens end, so the recorded positions are the settled
            // ones.
            Invoke("setPreviousPos", 0.15f);

            gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0);
        }

        // Flags are cleared in both branches, so the next swipe starts from a clean state.
        isCollised = false;
        isSwipeLeft = false;
        isSwipeRight = false;
        isSwipeDown = false;
        isSwipeUp = false;

    }

    void setPreviousPos()
    {
        previousPos = transform.localPosition;

        for (int i = 0; i < arrOtherBall.Length; i++)
        {
            arrOtherBall[i].GetComponent<Level051Ball>().previousPos = arrOtherBall[i].transform.localPosition;
        }

        // Clearing isCollised and re-enabling the colliders that chechFinish disabled lets the
        // finish points report again which ones an orange ball now covers.
        for (int i = 0; i < controller.arrFinishPoints.Length; i++)
        {
            controller.arrFinishPoints[i].GetComponent<Level051Lunka>().isCollised = false;
            controller.arrFinishPoints[i].GetComponent<BoxCollider2D>().enabled = true;
        }

        Invoke("checkFinish", 0.1f);
    }

    void checkFinish()
    {
        controller.chechFinish();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Names containing any of these words block movement; OnTriggerExit2D clears the flag when
        // the probe leaves such an object.
        if (col.gameObject.name.Contains("square") || col.gameObject.name.Contains("Blue") ||
            col.gameObject.name.Contains("Green") || col.gameObject.name.Contains("yellow") || col.gameObject.name.Contains("Red") || col.gameObject.name.Contains("orange"))
        {
            isCollised = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("square") || col.gameObject.name.Contains("Blue") ||
            col.gameObject.name.Contains("Green") || col.gameObject.name.Contains("yellow") || col.gameObject.name.Contains("Red") || col.gameObject.name.Contains("orange"))
        {
            isCollised = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
