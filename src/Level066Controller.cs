/*
 * Scatters the puzzle pieces to random spots shortly after start, holds arrParts, the shared list
 * of pieces already joined, and finishes once every piece reports isTruePos by playing a sound,
 * shrinking to nothing, hiding the dark backdrop and opening the exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level066Controller : MonoBehaviour
{
    public GameObject blackBg;
    public GameObject[] arrPuzzles;
    public AudioSource magicAudio;
    public AudioSource clickAudio;
    public AudioSource swipeAudio;
    public AudioSource magicAudio2;
    public List<GameObject> arrParts = new List<GameObject>();

    // Use this for initialization
    void Start ()
    {
        // Limits input to one touch so only one piece is dragged at a time.
        Input.multiTouchEnabled = false;
        Invoke("rotate", 0.6f);
    }

    void rotate()
    {
        for (int i = 0; i < arrPuzzles.Length; i++)
        {
            // Random x in -2..2 and y in -1.6..3.7, keeping each piece's z.
            TweenPosition.Begin(arrPuzzles[i], 0.2f, new Vector3(Random.Range(-2f, 2f), Random.Range(-1.6f, 3.7f), arrPuzzles[i].transform.position.z));
        }
    }

    public void checkFinish()
    {
        int rounds = 0;
        // The loop stops at the first unplaced piece, so rounds reaches Length only when all are
        // placed.
        for (int i = 0; i < arrPuzzles.Length; i++)
        {
            if (!arrPuzzles[i].GetComponent<Level066Puzzle>().isTruePos)
            {
                break;
            }
            else
            {
                rounds++;
            }
        }
        if (rounds == arrPuzzles.Length)
        {
            magicAudio.Play();
            Invoke("hideMinigame", 1f);
        }
    }

    public void setPuzzleParent()
    {
        for (int i = 0; i < arrParts.Count; i++)
        {
            // Puts every joined part directly under the controller, undoing nesting made during a
            // drag.
            arrParts[i].transform.parent = this.gameObject.transform;
        }
    }

    void hideMinigame()
    {
        TweenScale.Begin(this.gameObject, 0.6f, new Vector3(0, 0, 0));
        // The door opens 1 s later, after the 0.6 s shrink has ended.
        Invoke("openDoor", 1f);
        blackBg.SetActive(false);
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
