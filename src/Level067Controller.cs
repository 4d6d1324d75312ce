/*
 * Owns the line colliders whose Line067Collider.isTrueLine flags decide completion; tiles switch
 * them off during a swap and back on afterwards, then call checkFinish, which on success plays a
 * sound, shows screenCollider and slides the panel away before opening the exit.
 */
using UnityEngine;

public class Level067Controller : MonoBehaviour
{
    public GameObject[] arrColliders;
    public GameObject colliders;
    public GameObject screenCollider;
    public AudioSource breakAudio;
    public AudioSource magicAudio;

    void Start()
    {
        Input.multiTouchEnabled = false;
    }

    public void activateColliders(bool enable)
    {
        for (int i = 0; i < arrColliders.Length; i++)
        {
            arrColliders[i].GetComponent<BoxCollider2D>().enabled = enable;
            if (!enable)
            {
                // Clearing the flag means a line counts only if it is set true again after the
                // colliders return.
                arrColliders[i].GetComponent<Line067Collider>().isTrueLine = false;
            }
        }
    }

    public void checkFinish()
    {
        int rounds = 0;
        for (int i = 0; i < arrColliders.Length; i++)
        {
            // The loop stops at the first false line, so rounds equals Length only when all lines
            // are true.
            if (!arrColliders[i].GetComponent<Line067Collider>().isTrueLine)
            {
                break;
            }
            else
            {
                rounds++;
            }
        }
        if (rounds == arrColliders.Length)
        {
            magicAudio.Play();
            Invoke("hideMinigame", 0.5f);
            // screenCollider is shown on success and hidden on every failed check.
            screenCollider.SetActive(true);
        }
        else
        {
            screenCollider.SetActive(false);
        }
    }

    void hideMinigame()
    {
        TweenPosition.Begin(this.gameObject, 0.5f, new Vector3(5, 0, 0));
        Invoke("openDoor", 0.5f);
    }

    public void openDoor()
    {
        this.gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

    void Update ()
    {
    }
}
