/*
 * Drives this level's statues, hand and door lock, and opens the exit. Start records each statue's
 * position, and both public methods tween the statues back there over one second. openDoor plays
 * this object's sound, starts the delayed opening of the object named "Exit", and hides the hand
 * and lock. statueToStartPos shows the lock again and fires the hand's "keyToDoor" animation.
 */
using UnityEngine;

public class Level001Controller : MonoBehaviour
{
    public GameObject statueLeft;
    public GameObject statueRight;
    public GameObject doorlock;
    public GameObject hand;

    /// <summary>
    /// Set in Start; calling either public method before Start would tween the statues toward the
    /// zero vector.
    /// </summary>
    private Vector3 statueLeftStartPos;
    private Vector3 statueRightStartPos;

    // Start is called before the first frame update
    void Start()
    {
        statueLeftStartPos = statueLeft.transform.position;
        statueRightStartPos = statueRight.transform.position;
    }

    public void openDoor()
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();

        TweenPosition.Begin(statueLeft, 1f, statueLeftStartPos);
        TweenPosition.Begin(statueRight, 1f, statueRightStartPos);

        hand.SetActive(false);
        doorlock.SetActive(false);
    }

    public void statueToStartPos()
    {
        TweenPosition.Begin(statueLeft, 1f, statueLeftStartPos);
        TweenPosition.Begin(statueRight, 1f, statueRightStartPos);
        doorlock.SetActive(true);

        hand.GetComponent<Animator>().SetTrigger("keyToDoor");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
