/*
 * Drives a tilt-controlled ball. FixedUpdate turns device acceleration into sideways force and a
 * flipped gravity scale. Entering the "End" trigger snaps the ball to it, shrinks and freezes it,
 * shrinks the plane and opens the exit. Entering any trigger whose name contains "hole" shrinks
 * and freezes the ball, then restartGame restores the start position and scale saved in Start and
 * makes the body dynamic again.
 */
using System;
using UnityEngine;

public class Level031Ball : MonoBehaviour
{
    /// <summary>
    /// Saved once in Start and reused by every restart.
    /// </summary>
    private Vector3 startPos;
    private Vector3 startScale;

    public AudioSource restartAudio;
    public AudioSource magicAudio;
    public AudioSource woterAudio;

    // Use this for initialization
    void Start()
    {
        startPos = this.gameObject.transform.position;
        startScale = this.gameObject.transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
    }
    public float speed = 10;
    void FixedUpdate()
    {
        float fx = Input.acceleration.x;
        float fy = Input.acceleration.y;
        // Sign is flipped, so acceleration.y of -1 gives gravityScale 1, a normal downward pull.
        this.gameObject.GetComponent<Rigidbody2D>().gravityScale = -fy;
        this.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(fx * speed, 0));
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        this.GetComponent<AudioSource>().Play();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "End")
        {
            //ball enters exit circle thus player won!
            magicAudio.Play();
            this.gameObject.transform.position = new Vector3(col.gameObject.transform.position.x, col.gameObject.transform.position.y,
                this.gameObject.transform.position.z); ;
            TweenScale.Begin(this.gameObject, 0.5f, new Vector3(0, 0, 0));

            // A static body keeps physics from moving the ball while it shrinks.
            this.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            Invoke("hideDesk", 0.5f);
            GameObject.Find("Exit").GetComponent<Exit>().openDelayed_2();
        }

        if (col.gameObject.name.Contains("hole"))
        {
            //ball falls into hole - game restart
            woterAudio.Play();
            this.gameObject.transform.position = new Vector3(col.gameObject.transform.position.x, col.gameObject.transform.position.y,
                this.gameObject.transform.position.z); ;
            TweenScale.Begin(this.gameObject, 0.5f, new Vector3(0, 0, 0));
            // The 0.5 s delay matches the shrink tween, so the reset comes after the ball has
            // vanished.
            Invoke("restartGame", 0.5f);
            this.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }
    }

    public void restartGame()
    {

        this.gameObject.transform.position = startPos;
        TweenScale.Begin(this.gameObject, 0.5f, startScale);
        restartAudio.Play();

        this.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;

    }

    private void hideDesk()
    {
        TweenScale.Begin(GameObject.Find("plane").gameObject, 0.5f, Vector3.zero);
    }

}
