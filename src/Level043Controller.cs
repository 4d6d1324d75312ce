/*
 * Holds the shared state for a pair-matching level driven by Level043Image: the selected tile, the
 * matched pair count and the sounds. restart returns every tile to the base colour used for
 * unselected tiles, re-enables its collider and zeroes the pair count, so it undoes earlier
 * matches as well. openDoor plays this object's sound and opens the exit.
 */
using UnityEngine;

public class Level043Controller : MonoBehaviour
{
    public GameObject[] arrImages;
    public AudioSource magicAudio;
    public AudioSource errorAudio;
    public AudioSource clickAudio;
    public GameObject activeImage;
    public int activeCount;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void restart()
    {

        for (int i = 0; i < arrImages.Length; i++)
        {
            TweenColor.Begin(arrImages[i], 0.1f, new Color32(255, 231, 0, 255));
            arrImages[i].GetComponent<BoxCollider2D>().enabled = true;
        }
        activeCount = 0;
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
