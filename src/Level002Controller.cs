/*
 * Runs a puzzle where clicking a post shakes it and drops a key, which is visible only if both
 * Level002Rope objects report isLampFire. The post shake and break sound play on every click, but
 * isKeyToBottom lets the key move only once. showKey makes the key clickable when both lamps are
 * lit. clickToKey turns off both ropes' colliders, and openDoor removes the lock and opens the
 * exit.
 */
using UnityEngine;

public class Level002Controller : MonoBehaviour
{
    public GameObject post;
    public GameObject breakAudio;
    public GameObject key;
    public GameObject rope_left;
    public GameObject rope_right;
    public GameObject doorlock;

    /// <summary>
    /// Set by the first clickPost, so later clicks only shake the post.
    /// </summary>
    private bool isKeyToBottom = false;

    // Start is called before the first frame update
    void Start()
    {
        // Zero duration, so the key starts solid black.
        TweenColor.Begin(key, 0f, new Color(0f, 0f, 0f, 1f));
    }

    public void clickPost()
    {
        // Resets to 0 degrees, then tilts to 10 degrees over 0.1 s; the Invoke fires after that
        // same 0.1 s and tweens back, so the post rocks once.
        TweenRotation.Begin(post, 0f, Quaternion.Euler(Vector3.zero));
        TweenRotation.Begin(post, 0.1f, Quaternion.Euler(new Vector3(0, 0, 10f)));
        breakAudio.GetComponent<AudioSource>().Play();
        Invoke("PostToStartRot", 0.1f);
        if (isKeyToBottom)
        {
            return;
        }
        // Drops the key to x 2.16, y -1.1 and keeps its z, turning it to 200 degrees over the same
        // 0.6 s.
        TweenPosition.Begin(key, 0.6f, new Vector3(2.16f, -1.1f, key.transform.position.z));
        TweenRotation.Begin(key, 0.6f, Quaternion.Euler(new Vector3(0, 0, 200f)));

        if (rope_left.GetComponent<Level002Rope>().isLampFire && rope_right.GetComponent<Level002Rope>().isLampFire)
        {
            // Sets the key white at once, then holds it white for the fall.
            TweenColor.Begin(key, 0f, new Color(1f, 1f, 1f, 1f));
            TweenColor.Begin(key, 0.6f, new Color(1f, 1f, 1f, 1f));
        }
        else
        {
            // With any lamp unlit, the key fades to black at 0.1 alpha and stays hard to see.
            TweenColor.Begin(key, 0.6f, new Color(0f, 0f, 0f, 0.1f));
        }

        isKeyToBottom = true;
    }

    private void PostToStartRot()
    {
        TweenRotation.Begin(post, 0.1f, Quaternion.Euler(new Vector3(0, 0, 0)));
    }

    public void showKey()
    {
        // Only with both lamps lit does the key get a collider and become clickable; otherwise
        // nothing changes.
        if (rope_left.GetComponent<Level002Rope>().isLampFire && rope_right.GetComponent<Level002Rope>().isLampFire)
        {
            key.GetComponent<BoxCollider2D>().enabled = true;
            TweenColor.Begin(key, 0.3f, new Color(1f, 1f, 1f, 1f));
        }
    }

    public void openDoor()
    {
        doorlock.SetActive(false);
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

    public void clickToKey()
    {
        // Stops both ropes from taking clicks.
        rope_left.GetComponent<BoxCollider2D>().enabled = false;
        rope_right.GetComponent<BoxCollider2D>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
