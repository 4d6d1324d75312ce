/*
 * Plays the timed burning sequence that starts when the lamp drops onto the bottom. Each step
 * activates its objects and schedules the next with Invoke: 1 second to the puddle, 6 seconds of
 * puddle growth, 3 seconds of small fire, then 3 seconds of big fire. About 13 seconds after the
 * drop, the hay is gone and ash and smoke remain. openDoor is separate and removes the door lock.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level004Controller : MonoBehaviour
{
    public GameObject bottomLamp;
    public GameObject luja;
    public GameObject little_fire;
    public GameObject big_fire;
    public GameObject pepel;
    public GameObject seno;
    public GameObject smoke;
    public GameObject doorlock;
    public GameObject lampFire;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void lampToBottom()
    {
        bottomLamp.SetActive(true);
        bottomLamp.GetComponent<AudioSource>().Play();
        Invoke("showLuja", 1f);
    }

    void showLuja()
    {
        luja.SetActive(true);
        // The puddle widens to 1.15 on x over the same 6 seconds that pass before the small fire
        // appears.
        TweenScale.Begin(luja, 6, new Vector3(1.15f, luja.transform.lossyScale.y, 1));
        Invoke("showLittleFire", 6f);
    }

    void showLittleFire()
    {
        little_fire.SetActive(true);
        TweenScale.Begin(little_fire, 3, new Vector3(0.3f, 0.3f, 1f));
        Invoke("showBigFire", 3);
    }

    void showBigFire()
    {
        big_fire.SetActive(true);
        // The big fire replaces the small one rather than adding to it.
        little_fire.SetActive(false);
        Invoke("hideFire", 3);
    }

    void hideFire()
    {
        big_fire.SetActive(false);
        seno.SetActive(false);
        pepel.SetActive(true);
        smoke.SetActive(true);
        // Also turns off the lamp's own flame.
        lampFire.SetActive(false);
    }

    public void openDoor()
    {
        doorlock.SetActive(false);
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
