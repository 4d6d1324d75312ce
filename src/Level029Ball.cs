/*
 * Moves one ball a fixed step in a swipe direction, probing first. The BoxCollider2D is pushed
 * moveColliderDistance ahead and centerCollider turned on, and 0.15 s later move reads what the
 * triggers found. A border or another ball's centerCollider blocks the step. Otherwise the ball
 * tweens moveDistance and, through idiNeSmotryaNeNaChto, pulls along its partner. checkFinish then
 * drops the ball if it met a red cell, or asks the controller whether all balls are in place.
 */
using UnityEngine;

public class Level029Ball : MonoBehaviour
{
    /// <summary>
    /// The move methods set one of these. move and moveWithoutElse test them in the order left,
    /// right, top, bottom.
    /// </summary>
    public bool isSwipeLeft;
    public bool isSwipeRight;
    public bool isSwipeTop;
    public bool isSwipeBottom;
    /// <summary>
    /// Set when the probe meets a border or another ball's centerCollider; it stops the step in
    /// move.
    /// </summary>
    public bool isCollised;
    public bool isCollisedWithRed;
    public bool isTruePos;
    public bool isCollisedWithBorder;

    /// <summary>
    /// A ball whose probe was blocked by this one. When this ball steps, that ball follows in the
    /// same direction.
    /// </summary>
    public GameObject partner;

    private Level029Controller controller;

    private void Start()
    {
        controller = FindObjectOfType<Level029Controller>().GetComponent<Level029Controller>();
    }

    public void moveLeft()
    {
        isSwipeLeft = true;
        // The trigger box is pushed ahead for 0.15 s so contacts in the target cell are in before
        // move runs.
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(-controller.moveColliderDistance, 0f);
        gameObject.transform.Find("centerCollider").gameObject.SetActive(true);
        Invoke("move", 0.15f);
        controller.swipeCollider.SetActive(false);
    }

    public void moveRight()
    {
        isSwipeRight = true;
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(controller.moveColliderDistance, 0f);
        gameObject.transform.Find("centerCollider").gameObject.SetActive(true);
        controller.swipeCollider.SetActive(false);
        Invoke("move", 0.15f);
    }

    public void moveTop()
    {
        isSwipeTop = true;
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0f, controller.moveColliderDistance);
        gameObject.transform.Find("centerCollider").gameObject.SetActive(true);
        controller.swipeCollider.SetActive(false);
        Invoke("move", 0.15f);
    }

    public void moveBottom()
    {
        isSwipeBottom = true;
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0f, -controller.moveColliderDistance);
        gameObject.transform.Find("centerCollider").gameObject.SetActive(true);
        controller.swipeCollider.SetActive(false);
        Invoke("move", 0.15f);
    }

    public void move()
    {
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
        gameObject.transform.Find("centerCollider").gameObject.SetActive(false);


        // Blocked: the probe state is reset and swipes reopen at once, with no step and no win
        // check.
        if (isCollised)
        {
            isCollisedWithBorder = false;

            isSwipeLeft = false;
            isSwipeRight = false;
            isSwipeTop = false;
            isSwipeBottom = false;
            isCollised = false;
            enableSwipeCollider();
        }
        else
        {
            if (isSwipeLeft)
            {
                TweenPosition.Begin(gameObject, 0.3f, new Vector3(transform.localPosition.x - controller.moveDistance, transform.localPosition.y, transform.localPosition.z));
            }
            else if (isSwipeRight)
            {
                TweenPosition.Begin(gameObject, 0.3f, new Vector3(transform.localPosition.x + controller.moveDistance, transform.localPosition.y, transform.localPosition.z));
            }
            else if (isSwipeTop)
            {
                TweenPosition.Begin(gameObject, 0.3f, new Vector3(transform.localPosition.x, transform.localPosition.y + controller.moveDistance, transform.localPosition.z));
            }
            else if (isSwipeBottom)
            {
                TweenPosition.Begin(gameObject, 0.3f, new Vector3(transform.localPosition.x, transform.localPosition.y - controller.moveDistance, transform.localPosition.z));
            }

            // The partner copies the direction flags before they are cleared below, then steps as
            // well. Links chain, since moveWithoutElse calls this again.
            idiNeSmotryaNeNaChto();
            controller.swipeAudio.Play();
            // The check at 0.4 s comes after the 0.3 s tween; swipes reopen at 0.31 s.
            Invoke("checkFinish", 0.4f);
            Invoke("enableSwipeCollider", 0.31f);
            isSwipeLeft = false;
            isSwipeRight = false;
            isSwipeTop = false;
            isCollised = false;
            isCollisedWithBorder = false;
            isSwipeBottom = false;
        }
    }

    /// <summary>
    /// Same step as move's free branch but ignores isCollised, so a blocked ball still moves when
    /// pulled by the ball ahead. If its own move runs afterwards, it finds its flags cleared and
    /// tweens nothing.
    /// </summary>
    private void moveWithoutElse()
    {
        gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);

        if (isSwipeLeft)
        {
            TweenPosition.Begin(gameObject, 0.3f, new Vector3(transform.localPosition.x - controller.moveDistance, transform.localPosition.y, transform.localPosition.z));
        }
        else if (isSwipeRight)
        {
            TweenPosition.Begin(gameObject, 0.3f, new Vector3(transform.localPosition.x + controller.moveDistance, transform.localPosition.y, transform.localPosition.z));
        }
        else if (isSwipeTop)
        {
            TweenPosition.Begin(gameObject, 0.3f, new Vector3(transform.localPosition.x, transform.localPosition.y + controller.moveDistance, transform.localPosition.z));
        }
        else if (isSwipeBottom)
        {
            TweenPosition.Begin(gameObject, 0.3f, new Vector3(transform.localPosition.x, transform.localPosition.y - controller.moveDistance, transform.localPosition.z));
        }

        idiNeSmotryaNeNaChto();
        controller.swipeAudio.Play();
        Invoke("checkFinish", 0.4f);
        Invoke("enableSwipeCollider", 0.31f);
        isSwipeLeft = false;
        isSwipeRight = false;
        isCollised = false;
        isSwipeTop = false;
        isCollisedWithBorder = false;
        isSwipeBottom = false;
    }

    public void idiNeSmotryaNeNaChto()
    {
        if (partner != null)
        {
            partner.GetComponent<Level029Ball>().isSwipeBottom = isSwipeBottom;
            partner.GetComponent<Level029Ball>().isSwipeTop = isSwipeTop;
            partner.GetComponent<Level029Ball>().isSwipeLeft = isSwipeLeft;
            partner.GetComponent<Level029Ball>().isSwipeRight = isSwipeRight;
            partner.GetComponent<Level029Ball>().moveWithoutElse();
        }
    }

    private void enableSwipeCollider()
    {
        controller.swipeCollider.SetActive(true);
    }

    private void checkFinish()
    {
        // A red cell ends the attempt: the ball shrinks to nothing over 0.3 s, the drop sound
        // plays, and the Settings object's OnClick runs 0.3 s later.
        if (isCollisedWithRed)
        {
             TweenScale.Begin(gameObject, 0.3f, Vector3.zero);
            controller.playDropAudio();
            Invoke("showMenu", 0.3f);
        }
        else
        {
            controller.checkFinish();
        }
     
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("blueSquare"))
        {
            isCollisedWithBorder = true;
            isCollised = true;
        }
        // isTruePos holds while the ball is over a "lunka" trigger, tinted green. Leaving resets
        // it and turns the tint back to white.
        if (col.gameObject.name.Contains("lunka"))
        {
            isTruePos = true;
            TweenColor.Begin(gameObject, 0.1f, (Color)new Color32(81, 229, 81, 255));

        }

        if (col.gameObject.name.Contains("red_cell"))
        {
            isCollisedWithRed = true;
        }

        if (col.gameObject.name.Contains("centerCollider"))
        {
            // The parent check skips this ball's own centerCollider. Another ball's centerCollider
            // means that ball is in the way: it gets this ball as partner, and this ball is
            // blocked.
            if (col.gameObject.transform.parent.gameObject != gameObject)
            {
                col.gameObject.transform.parent.gameObject.GetComponent<Level029Ball>().partner = gameObject;
                isCollised = true;
            }
        }

    }

    private void showMenu()
    {
       
        FindObjectOfType<Settings>().GetComponent<Settings>().OnClick();
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("blueSquare"))
        {
            isCollisedWithBorder = false;
        }

        if (col.gameObject.name.Contains("lunka"))
        {
            isTruePos = false;
            TweenColor.Begin(gameObject, 0.1f, Color.white);

        }

    }

    private void Update()
    {
        
    }
}
