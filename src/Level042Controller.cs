/*
 * Judges a hexagon placement puzzle. Each time a figure finishes dropping, checkFinish counts the
 * figures whose world y is above 1 and treats them as placed on the board. When all figures are
 * placed, it plays a sound, slides itself to (5, 0, 0) and opens the exit. Otherwise it hides
 * screenCollider, which Level042Figures shows on release.
 */
using UnityEngine;

public class Level042Controller : MonoBehaviour
{
    public AudioSource clickAudio;
    public AudioSource magicAudio;
    public AudioSource swipeAudio;

    public GameObject[] arrLevel1EmptyCells;
    public GameObject[] arrFigures;

    public GameObject minigame1;
    public GameObject screenCollider;






    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void checkFinish()
    {
        int count = 1;
        count = 0;
        for(int i = 0; i < arrFigures.Length; i++)
        {
            if(arrFigures[i].transform.position.y > 1)
            {
                count++;
            }
        }
        if (count == arrFigures.Length)
        {
            magicAudio.Play();
            Invoke("hideDesk", 0.8f);
        }
        else
        {
            screenCollider.SetActive(false);
        }
    }

    void hideDesk()
    {
        TweenPosition.Begin(gameObject, 1, new Vector3(5, 0, 0));
        // The 1.2 second delay outlasts the one second slide.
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
