/*
 * Scores a path of pressed hexagons as a sum and ends the level when it equals pass, which is 6.
 * Level049Hex appends each pressed hex to arrPressedHex and its neighbours to arrAvailables.
 * checkFinish runs once the last hex is pressed and reads the path in press order. A correct total
 * hides the board and opens the exit; a wrong one plays the error sound, animates lastHex and
 * resets every hex 1 s later, so the path restarts from firstHex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level049Controller : MonoBehaviour {
    public GameObject firstHex;
    public GameObject lastHex;
    public GameObject[] arrHexes;
    public List<GameObject> arrAvailables = new List<GameObject>();
    public List<GameObject> arrPressedHex = new List<GameObject>();
    public AudioSource magicAudio;
    public AudioSource errorAudio;
    public AudioSource clickAudio;
    private int pass = 6;

	// Use this for initialization
	void Start () {
	    
	}

    public void disableAvaleblesHes()
    {
        // Dims and locks each listed hex that is not pressed, so only the neighbours that the
        // newly pressed hex lights next can be tapped.
        for (int i = 0; i < arrAvailables.Count; i++) 
        {
            if(!arrAvailables[i].GetComponent<Level049Hex>().isPressed)
            {
                arrAvailables[i].GetComponent<Level049Hex>().disableAvailable();
                arrAvailables[i].GetComponent<CircleCollider2D>().enabled = false;
            }
        }
    }

    public int count;

    public void checkFinish()
    {
        count = 0;
        for (int i = 0; i < arrPressedHex.Count; i++) 
        {
            print(arrPressedHex[i].GetComponent<Level049Hex>().number);
            // Example: presses 3, +, 5, -, 2, then the last hex. 3 is added as the first entry, +
            // and - store their signs in previousZnak, 5 is added and 2 is subtracted, giving 6.
            // lastHex is skipped.
            if(arrPressedHex[i] != lastHex)
            {
                // Unpressed entries and "=" hexes (-3) add nothing.
                if(arrPressedHex[i].GetComponent<Level049Hex>().isPressed && arrPressedHex[i].GetComponent<Level049Hex>().number != -3)
                {
                    if(arrPressedHex[i].GetComponent<Level049Hex>().number == -1) 
                    {
                        arrPressedHex[i].GetComponent<Level049Hex>().previousZnak = "-";
                    }
                    else if(arrPressedHex[i].GetComponent<Level049Hex>().number == -2)
                    {
                        arrPressedHex[i].GetComponent<Level049Hex>().previousZnak = "+";
                    }
                    else
                    {
                        // A number takes the sign stored on the entry just before it. When that
                        // entry has no sign, the number is added only if its own previousZnak is
                        // empty.
                        if(i > 0)
                        {
                            if(arrPressedHex[i - 1].GetComponent<Level049Hex>().previousZnak == "-")
                            {
                                count-=arrPressedHex[i].GetComponent<Level049Hex>().number;
                            }
                            else if(arrPressedHex[i - 1].GetComponent<Level049Hex>().previousZnak == "+")
                            {
                                count+=arrPressedHex[i].GetComponent<Level049Hex>().number;
                            }
                            else if(arrPressedHex[i].GetComponent<Level049Hex>().previousZnak.Length == 0)
                            {
                                count+=arrPressedHex[i].GetComponent<Level049Hex>().number;
                            }
                        }
                        else if(i == 0)
                        {
                            if(arrPressedHex[i].GetComponent<Level049Hex>().previousZnak.Length == 0)
                            {
                                count+=arrPressedHex[i].GetComponent<Level049Hex>().number;
                            }
                        }
                    }
                }
            }
        }
        if(count == pass)
        {
            magicAudio.Play();
            Invoke("hideMinigame", 1f);
        }
        else
        {
            errorAudio.Play();
            errorAnim();
            // The reset waits 1 s while lastHex's animation runs.
            Invoke("restart", 1f);
        }
    }

    private void errorAnim()
    {
        lastHex.GetComponent<Animator>().enabled = true;
    }

    private void restart()
    {
        // Every hex is unpressed, recoloured and locked, and both lists are emptied before the
        // start hex is pressed again.
        for(int i = 0; i < arrHexes.Length; i++)
        {
            arrHexes[i].GetComponent<Level049Hex>().isPressed = false;
            arrHexes[i].GetComponent<Level049Hex>().disableAvailable();
            arrHexes[i].GetComponent<CircleCollider2D>().enabled = false;
        }
        lastHex.GetComponent<Animator>().enabled = false;
        arrAvailables.Clear();
        arrPressedHex.Clear();
        // Called last, because setFirst's delayed enableAvailableHex adds to the lists that were
        // just emptied.
        firstHex.GetComponent<Level049Hex>().setFirst();
    }

    private void hideMinigame()
    {
        TweenPosition.Begin(gameObject, 0.5f, new Vector3(0, -6, 0));
        Invoke("openDoor", 1f);
    }

    public void openDoor()
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
