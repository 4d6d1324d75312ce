/*
 * Ends the rock level once every rock in arrRocks reports isTrueColor. It turns on bigCollider and
 * plays magicAudio, then slides this object to (5,0,0) and opens the exit.
 */
using UnityEngine;

public class Level027Controller : MonoBehaviour
{
    public GameObject bigCollider;
    public GameObject[] arrRocks;
    public AudioSource magicAudio;
    public AudioSource clickAudio;
    void Start()
    {
        
    }

    public void checkFinish()
    {
        var count = 0;
        for (var i = 0; i < arrRocks.Length; i++)
        {
            if (arrRocks[i].GetComponent<Level027Rock>().isTrueColor)
            {
                count++;
            }
        }
        // An empty arrRocks also passes (0 == 0). hideDesk follows 0.6 s later and openDoor 1.2 s
        // after that.
        if (count == arrRocks.Length)
        {
            bigCollider.SetActive(true);
            Invoke("hideDesk", 0.6f);
            magicAudio.Play();
        }
    }

    private void hideDesk()
    {
        TweenPosition.Begin(this.gameObject, 1, new Vector3(5f, 0f, 0f));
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
