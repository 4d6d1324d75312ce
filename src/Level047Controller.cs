/*
 * Ends the number-pairs puzzle once 24 overlapping texts report a correct pair. It then disables
 * every desk's collider, slides this object to (5, 0, 0) over 0.3 s and opens the exit 0.5 s
 * later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level047Controller : MonoBehaviour {
    public GameObject[] arrDesks;
    public int number;
    public Level047TextCollider[] arrNumbers;
    public AudioSource magicAudio;
    public AudioSource clickAudio;
    public AudioSource clockAudio;

	// Use this for initialization
	void Start () {
	    
	}

    public void checkFinish()
    {
        int count = 0;
        for (int i = 0; i < arrNumbers.Length; i++) 
        {
            // Only overlapping texts are counted. The first overlapping wrong pair ends the loop,
            // so texts after it are not counted.
            if(arrNumbers[i].isCollised)
            {
                if(!arrNumbers[i].isTrueNum)
                {
                    break;
                }
                else count++;
            }
        }
        // The target is the fixed value 24, not the length of arrNumbers.
        if(count == 24)
        {
            magicAudio.Play();
            for (int i = 0; i < arrDesks.Length; i++) 
            {
                arrDesks[i].GetComponent<CircleCollider2D>().enabled = false;
            }
            Invoke("hideMinigame", 1f);
        }
    }

    private void hideMinigame()
    {
        TweenPosition.Begin(gameObject, 0.3f, new Vector3(5, 0, 0));
        Invoke("Finish", 0.5f);
    }

    public void Finish()
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
