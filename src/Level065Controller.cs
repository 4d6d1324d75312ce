/*
 * Checks whether every piece sits on the desk without touching a border, and when all do, plays a
 * sound, turns off their polygon colliders and runs timed Invoke steps that slide this panel away
 * and then open the exit; pieces call checkFinish after each drop or rotation.
 */
using UnityEngine;

public class Level065Controller : MonoBehaviour
{
    public GameObject btnRestart;
    public Level065Objects[] arrObjects;
    public AudioSource magicAudio;
    public AudioSource clickAudio;

    // Use this for initialization
    void Start ()
    {
    }

    public void checkFinish()
    {
        int rounds = 0;
        for (int i = 0; i < arrObjects.Length; i++)
        {
            if (arrObjects[i].isCollisedWithDesk && !arrObjects[i].isCollisedWithBorder)
            {
                rounds++;
            }
        }
        // rounds counts qualifying pieces, so with an empty array 0 equals 0 and the finish runs
        // at once.
        if (rounds == arrObjects.Length)
        {
            magicAudio.Play();
            for (int i = 0; i < arrObjects.Length; i++)
            {
                // Turning off the colliders stops further trigger changes while the panel leaves.
                arrObjects[i].gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            }
            Invoke("hideMinigame", 0.5f);
        }
    }

    void hideMinigame()
    {
        // Slides to x = 5 and keeps the current y.
        TweenPosition.Begin(this.gameObject, 0.5f, new Vector3(5, this.transform.position.y, 0));
        Invoke("openDoor", 0.5f);
    }

    public void openDoor()
    {
        this.gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
