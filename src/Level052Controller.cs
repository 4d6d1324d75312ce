/*
 * Runs a throwing round in which arrows of four colours are built from one template, shuffled and
 * stacked in a container. Each screen tap fires the current arrow through Level052Knife.move() and
 * brings the next one up. nextBall advances ballIndex and raises the stack by 0.7; once every
 * arrow is used, finish runs unless the last arrow failed. A failed arrow calls restart, which
 * returns all arrows to their start places in the same order and begins again, unless isFinish is
 * already set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level052Controller : MonoBehaviour
{
    /// <summary>
    /// Number of arrows made per colour in Start; their sum is the number of throws.
    /// </summary>
    public int yellowBallCount;
    public int greenBallCount;
    public int pinkBallCount;
    public int redBallCount;

    public GameObject arrowGrey;
    public GameObject screenCollider;
    public GameObject colorCircle;
    public GameObject ballContainer;
    public GameObject blackPoint;

    [HideInInspector]
    public GameObject currentBall;


    /// <summary>
    /// Working list emptied by the shuffle in Start; arrAllBalls keeps the shuffled order for the
    /// whole level.
    /// </summary>
    List<GameObject> arrBalls = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> arrAllBalls = new List<GameObject>();

    public AudioSource magicAudio;
    public AudioSource errorAudio;
    public AudioSource clickAudio;
    public AudioSource arrowAudio;
    public int ballCount;
    /// <summary>
    /// Index of the next arrow to hand out; it equals arrAllBalls.Count once all arrows are thrown.
    /// </summary>
    public int ballIndex;
    Vector3 ballContainerStartPos;
    /// <summary>
    /// Each arrow is placed 0.7 below the last, so the first lands at y -2.25 and the second at
    /// -2.95.
    /// </summary>
    float startBallY = -1.55f;
    public bool isFinish;
    void Start()
    {
        ballContainerStartPos = ballContainer.transform.position;

        for (int i = 0; i < yellowBallCount; i++)
        {
            GameObject a = Instantiate(arrowGrey);
            a.transform.Find("arrow_part").gameObject.GetComponent<SpriteRenderer>().color = Color.yellow;
            // The colour name plus index is what Level052Knife matches against the name of the
            // colour segment it hits.
            a.name = "yellow" + i;
            arrBalls.Add(a);
        }
        for (int i = 0; i < greenBallCount; i++)
        {
            GameObject a = Instantiate(arrowGrey);
            a.transform.Find("arrow_part").gameObject.GetComponent<SpriteRenderer>().color = Color.green;
            a.name = "green" + i;
            arrBalls.Add(a);
        }
        for (int i = 0; i < pinkBallCount; i++)
        {
            GameObject a = Instantiate(arrowGrey);
            a.transform.Find("arrow_part").gameObject.GetComponent<SpriteRenderer>().color = Color.magenta;
            a.name = "pink" + i;
            arrBalls.Add(a);
        }
        for (int i = 0; i < redBallCount; i++)
        {
            GameObject a = Instantiate(arrowGrey);
            a.transform.Find("arrow_part").gameObject.GetComponent<SpriteRenderer>().color = Color.red;
            a.name = "red" + i;
            arrBalls.Add(a);
        }

        // i-- followed by i++ leaves i at 0, so the loop runs while arrBalls has items and moves
        // one random arrow across each pass; four arrows take four passes. The local ballIndex
        // here is the random pick, not the field.
        for (int i = 0; i < arrBalls.Count; i--, i++)
        {
            int ballIndex = Random.Range(0, arrBalls.Count);
            arrAllBalls.Add(arrBalls[ballIndex]);
            arrBalls.RemoveAt(ballIndex);
        }

        for (int i = 0; i < arrAllBalls.Count; i++)
        {
            arrAllBalls[i].transform.parent = ballContainer.transform;
            startBallY -= 0.7f;
            arrAllBalls[i].transform.position = new Vector3(0, startBallY, arrAllBalls[i].transform.position.z);
            arrAllBalls[i].SetActive(true);
            // startPos is recorded after parenting, as the local place that restart returns the
            // arrow to.
            arrAllBalls[i].GetComponent<Level052Knife>().startPos = arrAllBalls[i].transform.localPosition;
        }

        nextBall();
    }

    public void clickToScreen()
    {
        // Reparenting to the controller takes the fired arrow out of the container, so later
        // raises of the stack don't carry it along.
        currentBall.transform.parent = transform;
        currentBall.GetComponent<Level052Knife>().move();
        // The next arrow is issued after the 0.3 s flight.
        Invoke("nextBall", 0.3f);
        screenCollider.SetActive(false);
        arrowAudio.Play();
    }

    void nextBall()
    {
        // All arrows are used: pending calls on this controller are dropped and finish runs 0.2 s
        // later.
        if (ballIndex == arrAllBalls.Count)
        {
            CancelInvoke();
            Invoke("finish", 0.2f);
            return;
        }

        currentBall = arrAllBalls[ballIndex];
        currentBall.GetComponent<BoxCollider2D>().enabled = true;

        currentBall.SetActive(true);

        ballIndex++;
        screenCollider.SetActive(true);

        // The circle animator is turned off on failure and on finish, so it is restarted here.
        if (!colorCircle.GetComponent<Animator>().enabled)
        {
            colorCircle.GetComponent<Animator>().enabled = true;
        }



        // Each call raises the stack by one arrow spacing of 0.7.
        Invoke("setBallPosition", 0);
    }

    void setBallPosition()
    {
        TweenPosition.Begin(ballContainer, 0.2f, new Vector3(0, ballContainer.transform.position.y + 0.7f, ballContainer.transform.position.z));
    }

    void finish()
    {
        // The last arrow has landed by now; if it failed, its restart goes ahead.
        if (currentBall.GetComponent<Level052Knife>().isFail || currentBall.GetComponent<Level052Knife>().isCollised)
        {
            return;
        }
        isFinish = true;
        magicAudio.Play();
        colorCircle.GetComponent<Animator>().enabled = false;
        Invoke("hideColorCircle", 0.7f);
        TweenColor.Begin(blackPoint, 0.3f, Color.clear);
    }

    void hideColorCircle()
    {
        TweenPosition.Begin(colorCircle, 0.6f, new Vector3(5, colorCircle.transform.position.y, colorCircle.transform.position.z));
        Invoke("openDoor", 0.7f);
    }
    public void restart()
    {
        // Once the level is finished, restart is ignored, so a late failure report can't undo the
        // result.
        if (isFinish)
        {
            return;
        }



        // Drops pending nextBall and finish calls from the failed round.
        CancelInvoke();
        colorCircle.GetComponent<Animator>().enabled = false;

        for (int i = 0; i < arrAllBalls.Count; i++)
        {
            arrAllBalls[i].SetActive(false);
        }

        ballIndex = 0;
        for (int i = 0; i < arrAllBalls.Count; i++)
        {
            arrAllBalls[i].transform.parent = ballContainer.transform;
            arrAllBalls[i].GetComponent<Level052Knife>().isCollised = false;
            arrAllBalls[i].GetComponent<Level052Knife>().isFail = false;
            // Level052Knife disables arrow_part colliders on arrow-to-arrow contact, so they are
            // re-enabled for the new round.
            arrAllBalls[i].transform.Find("arrow_part").GetComponent<BoxCollider2D>().enabled = true;
            arrAllBalls[i].transform.localPosition = arrAllBalls[i].GetComponent<Level052Knife>().startPos;
            arrAllBalls[i].transform.rotation = arrAllBalls[i].GetComponent<Level052Knife>().startRot;
        }
        // The stack returns after 0.2 s and the first arrow is issued after 0.8 s, with ballIndex
        // already reset to 0.
        Invoke("enableBalls", 0.2f);
        Invoke("nextBall", 0.8f);
    }
    void enableBalls()
    {
        // A zero-length tween snaps the container back to its position from Start.
        TweenPosition.Begin(ballContainer, 0f, ballContainerStartPos);
        for (int i = 0; i < arrAllBalls.Count; i++)
        {
            arrAllBalls[i].SetActive(true);
        }
    }
    public void openDoor()
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }
    // Update is called once per frame
    void Update()
    {
    }
}
