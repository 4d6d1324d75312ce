/*
 * Runs a limited-move swap puzzle. Tapping a piece greys it as the selection, tapping it again
 * deselects it, and tapping a second piece within 1.5 units swaps the two after half a second,
 * spending one of eight moves. After each swap, checkFinish counts the pieces whose Level041Animal
 * reports isTruePos. If all of them do, the pieces, borders and background fade and the exit
 * opens; if moves have run out, the restart button slides in instead. bigCollider stays active
 * from the second tap until checkFinish clears the selection.
 */
using TMPro;
using UnityEngine;

public class Level041Controller : MonoBehaviour
{
    public GameObject bigCollider;
    public GameObject levelBg;

    public GameObject restartButton;
    public UILabel label;

    public GameObject[] arrSoaps;
    public GameObject[] arrBorders;
    public GameObject[] arrAnimal1;
    public GameObject[] arrAnimal2;
    public GameObject[] arrAnimal3;

    private GameObject activeSoap;
    private GameObject secondSoap;

    private int availableMoves = 8;




    public AudioSource magicAudio;
    public AudioSource clickAudio;
    public AudioSource swipeAudio;


    void Start()
    {
        // Only one touch is processed, so taps arrive one at a time.
        Input.multiTouchEnabled = false;
        // Piece colliders switch on half a second after start.
        Invoke("enableColliders", 0.5f);
    }

    void enableColliders()
    {
        for (int i = 0; i < arrSoaps.Length; i++)
        {
            arrSoaps[i].GetComponent<BoxCollider2D>().enabled = true;
        }
        return;
    }

    public void clickToSoap(GameObject soap)
    {
        // Once moves reach zero, every tap is ignored.
        if (availableMoves == 0) { return; };
        clickAudio.Play();
        if (activeSoap == soap)
        {
            activeSoap.GetComponent<SpriteRenderer>().color = Color.white;
            activeSoap = null;
        }
        else if (activeSoap == null)
        {
            activeSoap = soap;
            activeSoap.GetComponent<SpriteRenderer>().color = new Color32(193, 193, 193, 255);
        }
        else
        {
            // A second piece 1.5 units or more away is ignored, and the first piece stays
            // selected.
            if(Vector3.Distance(soap.transform.position, activeSoap.transform.position) < 1.5f)
            {
                bigCollider.SetActive(true);
                secondSoap = soap;
                secondSoap.GetComponent<SpriteRenderer>().color = new Color32(193, 193, 193, 255);
                Invoke("moveSoap", 0.5f);
            }
        }
    }
    void moveSoap()
    {
        // The label shows the moves left, for example 7 after the first swap.
        availableMoves--;
        label.text = "" + availableMoves;
        
        swipeAudio.Play();
        // The first position is captured before either tween starts, so the second piece moves to
        // the first piece's original place.
        Vector3 soap1Pos = activeSoap.transform.localPosition;
        TweenPosition.Begin(activeSoap, 0.2f, secondSoap.transform.localPosition);
        TweenPosition.Begin(secondSoap, 0.2f, soap1Pos);
        activeSoap.GetComponent<SpriteRenderer>().color = Color.white;
        secondSoap.GetComponent<SpriteRenderer>().color = Color.white;

        // The 0.25 second wait outlasts the 0.2 second tweens, so trigger contacts can update
        // isTruePos before counting.
        Invoke("checkFinish", 0.25f);
    }

    void disableActiveSoap()
    {
        activeSoap = null;
        bigCollider.SetActive(false);
    }

    public void restart()
    {
        FindObjectOfType<RestartLevel>().GetComponent<RestartLevel>().restartLevel();
    }


    void checkFinish()
    {
        int count = 0;
        for (int i = 0; i < arrSoaps.Length; i++)
        {
            if (arrSoaps[i].GetComponent<Level041Animal>().isTruePos)
            {
                count = count + 1;
            }
        }
        // Clears the selection and bigCollider whatever the outcome.
        disableActiveSoap();
        if (count == arrSoaps.Length)
        {
            // Drops any pending invokes before the ending sequence.
            CancelInvoke();
            magicAudio.Play();
            label.text = "";
            Invoke("hideSoups", 1);
        }
        else
        {
            if(availableMoves == 0)
            {
                // Moves the restart button one unit left. It moves only once, because taps stop at
                // zero moves, so no further swap reaches checkFinish.
                TweenPosition.Begin(restartButton, 0.3f, new Vector3(restartButton.transform.position.x - 1, restartButton.transform.position.y, restartButton.transform.position.z));
            }
        }
        
    }

    void hideSoups()
    {
        for (int i = 0; i < arrSoaps.Length; i++)
        {
            TweenColor.Begin(arrSoaps[i], 1, new Color(1, 1, 1, 0));
        }
        for (int i = 0; i < arrBorders.Length; i++)
        {
            TweenColor.Begin(arrBorders[i], 1, new Color(1, 1, 1, 0));
        }
        TweenColor.Begin(levelBg, 1, new Color(1, 1, 1, 0));

        Invoke("openDoor", 1);
    }

    public void openDoor()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // The controller deactivates itself before it asks the exit to open.
        gameObject.SetActive(false);
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
