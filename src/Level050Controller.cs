/*
 * Forwards the four swipe directions to the ball's Level050Ball and ends the level once every
 * object in arrDiamonds is inactive. When that happens, swiping is switched off and the board
 * slides to (5, 0, 0) over 1 s, starting 0.8 s later. 1.2 s after the slide starts, its sound
 * plays and the exit opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level050Controller : MonoBehaviour
{
    public GameObject ball;
    public GameObject swipeCollider;
    public GameObject[] arrDiamonds;

    public float moveDistance;
    public AudioSource magicAudio;
    public AudioSource swipeAudio;

    void Start()
    {
    }

    public void swipeLeft()
    {
        ball.GetComponent<Level050Ball>().moveLeft();
    }
    public void swipeRight()
    {
        ball.GetComponent<Level050Ball>().moveRight();
    }
    public void swipeTop()
    {
        ball.GetComponent<Level050Ball>().moveTop();
    }
    public void swipeBottom()
    {
        ball.GetComponent<Level050Ball>().moveBottom();
    }

    public void checkFinish()
    {
        int count = 0;
        // An object counts as collected when it is inactive; an empty arrDiamonds gives 0 == 0 and
        // ends the level at the first check.
        for (int i = 0; i < arrDiamonds.Length; i++)
        {
            if (!arrDiamonds[i].activeSelf)
            {
                count++;
            }
        }

        if (count == arrDiamonds.Length)
        {
            swipeCollider.SetActive(false);
            Invoke("hideDesk", 0.8f);
        }
    }

    void hideDesk()
    {
        TweenPosition.Begin(gameObject, 1f, new Vector3(5, 0, 0));
        Invoke("openDoor", 1.2f);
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
