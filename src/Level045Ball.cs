/*
 * Moves a ball in 1.1-unit steps on swipes and ends the level when it reaches a hole. Each move*
 * call shifts the circle collider 0.15 toward the swipe as a probe and schedules move 0.13 s
 * later. If the probe touched an object whose name contains "colliders" in that window, move drops
 * the swipe; otherwise it tweens the ball. Touching a "lunka" object starts a timed chain of
 * checkFinish, hideDesk and openDoor that ends in the controller's openDoor. The controller's
 * swipeCollider stays off from each swipe until 0.2 s after move runs.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level045Ball : MonoBehaviour {
    public GameObject collisedPoint;
    private bool isSwipeLeft;
    private bool isSwipeRight;
    private bool isSwipeTop;
    private bool isSwipeBottom;
    /// <summary>
    /// Set by the trigger when the probe or the moving ball touches a "colliders" object; move
    /// reads it and clears it.
    /// </summary>
    private bool isCollised;
    public bool isTruePos;
    private Level045Controller controller;

	// Use this for initialization
	void Start () {
        // FindObjectOfType returns null when no controller exists, so the chained GetComponent
        // then throws a NullReferenceException.
        controller = FindObjectOfType<Level045Controller>().GetComponent<Level045Controller>();
	}

    public void moveLeft()
    {
        isSwipeLeft = true;
        // Offsetting the collider toward the swipe lets the trigger report a wall before the ball
        // moves; move puts the offset back to zero.
        gameObject.GetComponent<CircleCollider2D>().offset = new Vector2(-0.15f, 0);
        Invoke("move", 0.13f);
        // Turning the swipe area off blocks further swipes until enableSwipeCol runs, 0.2 s after
        // move.
        controller.swipeCollider.SetActive(false);
    }

    public void moveRight()
    {
        isSwipeRight = true;
        gameObject.GetComponent<CircleCollider2D>().offset = new Vector2(0.15f, 0);
        Invoke("move", 0.13f);
        controller.swipeCollider.SetActive(false);
    }

    public void moveTop()
    {
        isSwipeTop = true;
        gameObject.GetComponent<CircleCollider2D>().offset = new Vector2(0, 0.15f);
        Invoke("move", 0.13f);
        controller.swipeCollider.SetActive(false);
    }

    public void moveBottom()
    {
        isSwipeBottom = true;
        gameObject.GetComponent<CircleCollider2D>().offset = new Vector2(0, -0.15f);
        Invoke("move", 0.13f);
        controller.swipeCollider.SetActive(false);
    }

    private void enableSwipeCol()
    {
        controller.swipeCollider.SetActive(true);
    }

    private void move()
    {
        // Scheduled first so the swipe area comes back in both branches, whether or not the ball
        // moves.
        Invoke("enableSwipeCol", 0.2f);
        gameObject.GetComponent<CircleCollider2D>().offset = new Vector2(0, 0);
        // A wall seen by the offset probe cancels this swipe: all flags are cleared without
        // moving.
        if (isCollised)
        {
            isSwipeLeft = false;
            isSwipeRight = false;
            isSwipeTop = false;
            isSwipeBottom = false;
            isCollised = false;
        }
        else
        {
            // Only the first set flag in this order is used. For example, a ball at x = 2.2 swiped
            // left tweens to x = 1.1 over 0.2 s.
            if (isSwipeLeft)
            {
                TweenPosition.Begin(gameObject, 0.2f, new Vector3(transform.localPosition.x - 1.1f, transform.localPosition.y, transform.localPosition.z));
            }
            else if (isSwipeRight)
            {
                TweenPosition.Begin(gameObject, 0.2f, new Vector3(transform.localPosition.x + 1.1f, transform.localPosition.y, transform.localPosition.z));
            }
            else if (isSwipeTop)
            {
                TweenPosition.Begin(gameObject, 0.2f, new Vector3(transform.localPosition.x, transform.localPosition.y + 1.1f, transform.localPosition.z));
            }
            else if (isSwipeBottom)
            {
                TweenPosition.Begin(gameObject, 0.2f, new Vector3(transform.localPosition.x, transform.localPosition.y - 1.1f, transform.localPosition.z));
            }
            controller.swipeAudio.Play();
            isSwipeLeft = false;
            isSwipeRight = false;
            isSwipeTop = false;
            isSwipeBottom = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.name.Contains("colliders"))
        {
            isCollised = true;
            // Retargets the tween to the current position, which halts the slide at the point of
            // contact.
            TweenPosition.Begin(gameObject, 0, transform.localPosition);
        }
        if(col.gameObject.name.Contains("lunka"))
        {
            // The ball snaps to the hole's x and y and keeps its own z; checkFinish follows 0.2 s
            // later.
            Invoke("checkFinish", 0.2f);
            TweenPosition.Begin(gameObject, 0, new Vector3(col.gameObject.transform.localPosition.x, col.gameObject.transform.localPosition.y, transform.localPosition.z));
        }
        if(col.gameObject.name.Contains("point"))
        {
            // Only a point different from the last one snapped to re-centres the ball; re-entering
            // the same point leaves it where it is.
            if(collisedPoint != col.gameObject)
            {
                collisedPoint = col.gameObject;
                TweenPosition.Begin(gameObject, 0, new Vector3(col.gameObject.transform.localPosition.x, col.gameObject.transform.localPosition.y, transform.localPosition.z));
            }
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
       
    }

    private void checkFinish()
    {
        controller.magicAudio.Play();
        // CancelInvoke drops every pending call on this component, including enableSwipeCol, so
        // the swipe area stays off for the finish sequence.
        CancelInvoke();
        controller.swipeCollider.SetActive(false);
        Invoke("hideDesk", 0.8f);
    }

    private void hideDesk()
    {
        // Slides the whole controller object to (5, 0, 0) over 1 s; the door opens 1.4 s later,
        // after that slide has ended.
        TweenPosition.Begin(controller.gameObject, 1, new Vector3(5, 0, 0));
        Invoke("openDoor", 1.4f);
    }

    public void openDoor()
    {
        controller.openDoor();
    }

	// Update is called once per frame
	void Update () {
        
	}
}
