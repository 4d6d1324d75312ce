/*
 * Runs the swipe puzzle. scaleMinigame animates desk2 in and swaps it for desk1, and only then
 * turns on swipeCollider. Each swipe method starts a move on every ball in arrMoveObjects.
 * checkFinish ends the level once every ball reports isTruePos. Level029Ball reads moveDistance as
 * the step and moveColliderDistance as how far ahead it probes.
 */
using UnityEngine;

public class Level029Controller : MonoBehaviour
{

    public GameObject[] arrMoveObjects;
    public GameObject swipeCollider;
    public GameObject desk1;
    public GameObject desk2;
    public float moveDistance;
    public float moveColliderDistance;
    public AudioSource magicAudio;
    public AudioSource swipeAudio;
    public AudioSource clickAudio;
    public AudioSource dropAudio;

    void Start()
    {
        
    }

    public void playDropAudio()
    {
        if (dropAudio != null)
        {
            dropAudio.Play();
        }
    }
   

    public void scaleMinigame()
    {
        clickAudio.Play();
        // desk2 slides to (0,1) with its own z over 0.2 s. The scale tween starts at 0.17 s, just
        // before the slide ends, and desk1 replaces desk2 0.29 s after that.
        TweenPosition.Begin(desk2, 0.2f, new Vector3(0f, 1f, desk2.transform.position.z));
        Invoke("scaleDesk2", 0.17f);
    }

    void scaleDesk2()
    {
        TweenScale.Begin(desk2, 0.3f, new Vector3(1f, 1f, 1f));
        Invoke("showDesk", 0.29f);
        swipeAudio.Play();
    }

    void showDesk()
    {
        desk2.SetActive(false);
        desk1.SetActive(true);
        swipeCollider.SetActive(true);
    }

    public void swipeLeft()
    {
        for (var i = 0; i < arrMoveObjects.Length; i++)
        {
            // partner is cleared right after the move starts, before this swipe's probe contacts
            // can arrive. Stale links from the last swipe are dropped, while links set within the
            // 0.15 s window are kept for move.
            arrMoveObjects[i].GetComponent<Level029Ball>().moveLeft();
            arrMoveObjects[i].GetComponent<Level029Ball>().partner = null;
        }
    }

    public void swipeRight()
    {
        for (var i = 0; i < arrMoveObjects.Length; i++)
        {
            arrMoveObjects[i].GetComponent<Level029Ball>().moveRight();
            arrMoveObjects[i].GetComponent<Level029Ball>().partner = null;
        }
    }

    public void swipeTop()
    {
        for (var i = 0; i < arrMoveObjects.Length; i++)
        {
            arrMoveObjects[i].GetComponent<Level029Ball>().moveTop();
            arrMoveObjects[i].GetComponent<Level029Ball>().partner = null;
        }
    }

    public void swipeBottom()
    {
        for (var i = 0; i < arrMoveObjects.Length; i++)
        {
            arrMoveObjects[i].GetComponent<Level029Ball>().moveBottom();
            arrMoveObjects[i].GetComponent<Level029Ball>().partner = null;
        }
    }

    public void checkFinish()
    {
        var count = 0;
        for (var i = 0; i < arrMoveObjects.Length; i++)
        {
            if (arrMoveObjects[i].GetComponent<Level029Ball>().isTruePos)
            {
                count++;
            }
        }
        // Every ball must report isTruePos (an empty array passes too). hideDesk then shrinks this
        // object to zero over 1 s, starting at 0.8 s, and the exit opens 1.2 s later.
        if (count == arrMoveObjects.Length)
        {
            magicAudio.Play();
            Invoke("hideDesk", 0.8f);
        }
    }

    private void hideDesk()
    {
        TweenScale.Begin(this.gameObject, 1, new Vector3(0f, 0f, 0f));
        Invoke("openDoor", 1.2f);
    }
    public void openDoor()
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();

    }
    void Update()
    {
        
    }
}
