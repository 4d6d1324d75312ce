/*
 * Decides whether every finish point is covered; if so, it plays a sound, slides the minigame out
 * to x 5 after 0.5 s and opens the exit 0.6 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level051Controller : MonoBehaviour
{
    public GameObject screenCollider;
    public GameObject[] arrFinishPoints;
    public AudioSource magicAudio;
    public AudioSource swipeAudio;

    void Start()
    {
    }

    public void chechFinish()
    {
        int count = 0;
        // Counting stops at the first uncovered point, so count reaches the length only when all
        // points are covered; an empty array also matches.
        for (int i = 0; i < arrFinishPoints.Length; i++)
        {
            if (arrFinishPoints[i].GetComponent<Level051Lunka>().isCollised)
            {
                count++;
            }
            else
            {
                break;
            }
        }

        // Finish points are disabled after each check; Level051Ball.setPreviousPos clears and
        // re-enables them after the next move.
        for (int i = 0; i < arrFinishPoints.Length; i++)
        {
            arrFinishPoints[i].GetComponent<BoxCollider2D>().enabled = false;
        }

        if (count == arrFinishPoints.Length)
        {
            magicAudio.Play();
            Invoke("hideMinigame", 0.5f);
        }

        // The screen collider switched on by the swipe goes off after every check, whether or not
        // the level is finished.
        screenCollider.SetActive(false);
    }

    void hideMinigame()
    {
        TweenPosition.Begin(gameObject, 0.5f, new Vector3(5, gameObject.transform.position.y, 0));
        Invoke("openDoor", 0.6f);
    }

    public void openDoor()
    {
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
        gameObject.GetComponent<AudioSource>().Play();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
