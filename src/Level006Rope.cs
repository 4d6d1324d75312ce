/*
 * Lets the player pull a rope to lift a grate. Each downward drag step lowers the rope and raises
 * the grate, and each upward step does the reverse. Releasing lets the grate fall back to the
 * floor height reshotkaY after a pause. Level006Brevno raises reshotkaY as logs are placed and
 * calls reshetkaToPos directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level006Rope : MonoBehaviour
{
    public GameObject reshetka;
    public float reshotkaY;
    private float previousY;
    public AudioSource clickAudio;
    private Vector3 ropeStartPos;
    // Start is called before the first frame update
    void Start()
    {
        reshotkaY = reshetka.transform.position.y;
        ropeStartPos = gameObject.transform.position ;
    }
    void OnTouchDown(Vector2 pos)
    {
        // Cancels a pending drop and its sound, so regrabbing within 0.7 seconds keeps the grate
        // where it is.
        CancelInvoke();
        clickAudio.Play();

    }
    void OnTouchDrag(Vector2 pos)
    {
        if (pos.y < previousY)
        {
            // Steps are 0.05 for the rope and 0.07 for the grate. The limit is checked before the
            // step, so a grate at 2.98 can reach 3.05.
            if(reshetka.transform.position.y < 3)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y -0.05f, gameObject.transform.position.z);
                reshetka.transform.position = new Vector3(reshetka.transform.position.x, reshetka.transform.position.y + 0.07f, reshetka.transform.position.z);

            }
       
        }
        else if (pos.y > previousY )
        {
            // Upward steps stop once the grate is at or below the current floor height set by the
            // logs.
            if (reshetka.transform.position.y > reshotkaY)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.05f, gameObject.transform.position.z);
                reshetka.transform.position = new Vector3(reshetka.transform.position.x, reshetka.transform.position.y - 0.07f, reshetka.transform.position.z);
            }
        }
        previousY = pos.y;
    }

    void OnTouchUp()
    {
        Invoke("reshetkaToPos", 0.7f);

    }

    public void reshetkaToPos()
    {
        TweenPosition.Begin(reshetka, 0.5f, new Vector3(reshetka.transform.position.x, reshotkaY, reshetka.transform.position.z));
        TweenPosition.Begin(gameObject, 0.5f, ropeStartPos);
        Invoke("playReshetkaAudio", 0.5f);
    }
    public void playReshetkaAudio()
    {
        // Skips the sound while it is already playing, so overlapping drops do not restart it.
        if (!reshetka.GetComponent<AudioSource>().isPlaying)
        {
            reshetka.GetComponent<AudioSource>().Play();
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
