/*
 * Moves a ball in one of four directions until it stops one step short of the nearest orange
 * square in that direction. A swipe method sets a direction flag, then turns and enables a child
 * collider that gathers the squares it touches. After 0.1 s, move() picks the nearest of those
 * squares, tweens the ball to it and schedules stopBall for when the tween ends. The controller's
 * swipeCollider stays off from the swipe until the move is refused or stopBall runs. Holes touched
 * while isMoving is true are hidden, and the controller's finish check runs shortly after.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level050Ball : MonoBehaviour
{
    /// <summary>
    /// Child trigger of type Level050BallCollider, rotated to face the swipe direction; its list of
    /// touched squares is what move() reads.
    /// </summary>
    public GameObject ballCollider;

    public bool isSwipeLeft, isSwipeRight, isSwipeTop, isSwipeBottom;
    public bool isMoving;

    Level050Controller controller;
    /// <summary>
    /// Nearest square found by the latest move(); it is reset to null at each swipe so an earlier
    /// target is never reused.
    /// </summary>
    public GameObject collisedObj;

    void Start()
    {
        controller = FindObjectOfType<Level050Controller>().GetComponent<Level050Controller>();
    }

    public void moveLeft()
    {
        // Clearing both the target and the collider's list first means move() sees only squares
        // touched during this swipe.
        collisedObj = null;
        ballCollider.GetComponent<Level050BallCollider>().arrBlueSquares.Clear();

        isSwipeLeft = true;
        controller.swipeCollider.SetActive(false);
        // Rotation 90 turns the collider to the left; moveRight uses -90, moveTop 0 and moveBottom
        // 180.
        ballCollider.transform.rotation = Quaternion.Euler(0, 0, 90);
        ballCollider.SetActive(true);
        // The 0.1 s delay gives the physics step time to report the newly enabled collider's
        // trigger contacts into arrBlueSquares.
        Invoke("move", 0.1f);
    }
    public void moveRight()
    {
        collisedObj = null;
        ballCollider.GetComponent<Level050BallCollider>().arrBlueSquares.Clear();

        isSwipeRight = true;
        controller.swipeCollider.SetActive(false);
        ballCollider.transform.rotation = Quaternion.Euler(0, 0, -90);
        ballCollider.SetActive(true);
        Invoke("move", 0.1f);
    }
    public void moveTop()
    {
        collisedObj = null;
        ballCollider.GetComponent<Level050BallCollider>().arrBlueSquares.Clear();

        isSwipeTop = true;
        ballCollider.transform.rotation = Quaternion.Euler(0, 0, 0);
        ballCollider.SetActive(true);
        controller.swipeCollider.SetActive(false);
        Invoke("move", 0.1f);
    }
    public void moveBottom()
    {
        collisedObj = null;
        ballCollider.GetComponent<Level050BallCollider>().arrBlueSquares.Clear();

        isSwipeBottom = true;
        ballCollider.transform.rotation = Quaternion.Euler(0, 0, 180);
        ballCollider.SetActive(true);
        controller.swipeCollider.SetActive(false);
        Invoke("move", 0.1f);
    }

    void move()
    {
        float movetime = 0;
        float distance = 0;

        List<GameObject> arrSquares = ballCollider.GetComponent<Level050BallCollider>().arrBlueSquares;
        // Keeps the square closest to the ball: the first pass takes the nearer of the first two,
        // and each later pass swaps in [i+1] if it is nearer still. With distances 3, 1 and 2, the
        // first pass picks the one at 1 and the second pass keeps it.
        if (arrSquares.Count > 1)
        {
            for (int i = 0; i < arrSquares.Count; i++)
            {
                if (i + 1 < arrSquares.Count)
                {
                    if (collisedObj == null)
                    {
                        if (Vector3.Distance(arrSquares[i].transform.localPosition, gameObject.transform.localPosition) < Vector3.Distance(arrSquares[i + 1].transform.localPosition, gameObject.transform.localPosition))
                        {
                            collisedObj = arrSquares[i];
                        }
                        else
                        {
                            collisedObj = arrSquares[i + 1];
                        }
                    }
                    else
                    {
                        if (Vector3.Distance(collisedObj.transform.localPosition, gameObject.transform.localPosition) > Vector3.Distance(arrSquares[i + 1].transform.localPosition, gameObject.transform.localPosition))
                        {
                            collisedObj = arrSquares[i + 1];
                        }
                    }
                }
            }
        }
        else if (arrSquares.Count == 1)
        {
            collisedObj = arrSquares[0];
        }

        // With no square hit, the flags are cleared and swiping is allowed again without any move.
        ballCollider.SetActive(false);
        if (collisedObj == null)
        {
            isSwipeLeft = false;
            isSwipeRight = false;
            isSwipeTop = false;
            isSwipeBottom = false;
            controller.swipeCollider.SetActive(true);
            return;
        }

        // Distance is measured only along the swipe axis.
        if (isSwipeLeft || isSwipeRight)
        {
            distance = Mathf.Abs(transform.localPosition.x - collisedObj.transform.localPosition.x);
        }
        else
        {
            distance = Mathf.Abs(transform.localPosition.y - collisedObj.transform.localPosition.y);
        }

        // A square already next to the ball leaves it in place: with moveDistance 1, a distance of
        // 1.05 is under 1.1, so the swipe is refused.
        if (distance < controller.moveDistance + 0.1f)
        {
            isSwipeLeft = false;
            isSwipeRight = false;
            isSwipeTop = false;
            isSwipeBottom = false;
            controller.swipeCollider.SetActive(true);
            return;
        }

        // Duration grows in steps with distance, e.g. moveDistance 1 and distance 3 gives 0.2 s.
        if (distance < controller.moveDistance * 2)
        {
            movetime = 0.1f;
        }
        else if (distance >= controller.moveDistance * 2 && distance < controller.moveDistance * 4)
        {
            movetime = 0.2f;
        }
        else
        {
            movetime = 0.3f;
        }

        // The ball stops one moveDistance short of the square; swiping left toward a square at x
        // -3 with moveDistance 1 ends at x -2.
        if (isSwipeLeft)
            TweenPosition.Begin(gameObject, movetime, new Vector3(collisedObj.transform.localPosition.x + controller.moveDistance, transform.localPosition.y, transform.localPosition.z));
        if (isSwipeRight)
            TweenPosition.Begin(gameObject, movetime, new Vector3(collisedObj.transform.localPosition.x - controller.moveDistance, transform.localPosition.y, transform.localPosition.z));
        if (isSwipeTop)
            TweenPosition.Begin(gameObject, movetime, new Vector3(transform.localPosition.x, collisedObj.transform.localPosition.y - controller.moveDistance, transform.localPosition.z));
        if (isSwipeBottom)
            TweenPosition.Begin(gameObject, movetime, new Vector3(transform.localPosition.x, collisedObj.transform.localPosition.y + controller.moveDistance, transform.localPosition.z));

        isMoving = true;

        controller.swipeAudio.Play();


        // The flags are cleared while the tween is still running; from here on, isMoving alone
        // marks the move until stopBall.
        isSwipeLeft = false;
        isSwipeRight = false;
        isSwipeTop = false;
        isSwipeBottom = false;

        // The extra 0.1 s lets the tween finish before swiping is allowed again.
        Invoke("stopBall", movetime + 0.1f);
    }

    void checkFinish()
    {
        controller.checkFinish();
    }

    void stopBall()
    {
        isMoving = false;
        controller.swipeCollider.SetActive(true);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // A hole counts only while the ball is moving; it is hidden and the finish check runs 0.4
        // s later.
        if (col.gameObject.name.Contains("lunka") && isMoving)
        {
            controller.magicAudio.Play();
            col.gameObject.SetActive(false);
            Invoke("checkFinish", 0.4f);
        }
    }

    void showMenu()
    {
        FindObjectOfType<Settings>().GetComponent<Settings>().OnClick();
    }
    // Update is called once per frame
    void Update()
    {
    }
}
