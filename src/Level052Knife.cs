/*
 * Handles one fired arrow: move() flies it to (0, 1) over 0.3 s, and its trigger contacts decide
 * the outcome. Hitting a desk or a segment of another colour marks it failed and restarts the
 * round after 1 s. Hitting a segment whose name is contained in its own name sticks it there.
 * Hitting another arrow's arrow_part marks it collided, and checkFinish fails it 0.3 s later
 * through checkCollisionWithBall; restart turns off its animator and hands over to the
 * controller's restart.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level052Knife : MonoBehaviour
{
    Level052Controller controller;
    /// <summary>
    /// Set on contact with another arrow; the controller's restart clears it.
    /// </summary>
    public bool isCollised;
    public bool isFail;
    public Vector3 startPos;
    /// <summary>
    /// Rotation captured in Start and restored by the controller's restart.
    /// </summary>
    public Quaternion startRot;
    void Start()
    {
        controller = FindObjectOfType<Level052Controller>().GetComponent<Level052Controller>();
        startRot = transform.rotation;
    }

    public void move()
    {

        TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, 1, transform.position.z));
    }


    private void OnTriggerEnter2D(Collider2D col)
    {
        // A failed arrow ignores further contacts, so one failure schedules only one restart.
        if (isFail)
        {
            return;
        }
        if (col.gameObject.name.Contains("desk"))
        {
            isFail = true;
            controller.clickAudio.Play();
            // The arrow is pulled back by 0.1 and parented to the desk so it stays attached to it.
            TweenPosition.Begin(gameObject, 0, new Vector3(0, gameObject.transform.position.y - 0.1f, transform.position.z));
            transform.parent = col.gameObject.transform;

            controller.errorAudio.Play();

            Invoke("restart", 1f);
            controller.colorCircle.GetComponent<Animator>().enabled = false;
            controller.screenCollider.SetActive(false);
            return;
        }
        if (col.gameObject.name.Contains("green") || col.gameObject.name.Contains("red") || col.gameObject.name.Contains("pink") || col.gameObject.name.Contains("yellow"))
        {
            // Arrow yellow3 hitting a segment named yellow matches, since the arrow's name
            // contains the segment's name.
            if (gameObject.name.Contains(col.gameObject.name))
            {
                if (isCollised)
                {
                    return;
                }
                TweenPosition.Begin(gameObject, 0, new Vector3(col.gameObject.transform.position.x, col.gameObject.transform.position.y - 0.25f, transform.position.z));
                transform.parent = col.gameObject.transform;
                controller.clickAudio.Play();
            }
            else
            {
                // After the round is finished, a wrong-colour contact is ignored.
                if (controller.isFinish)
                {
                    return;
                }
                isFail = true;
                TweenPosition.Begin(gameObject, 0, new Vector3(0, col.gameObject.transform.position.y - 0.2f, transform.position.z));
                transform.parent = col.gameObject.transform;

                controller.errorAudio.Play();

                Invoke("restart", 1f);
                controller.colorCircle.GetComponent<Animator>().enabled = false;
                controller.screenCollider.SetActive(false);
            }
        }
        // Colliders on both arrows are turned off so the contact is handled once; CancelInvoke
        // drops any restart already scheduled on this arrow, leaving checkCollisionWithBall to
        // restart 0.3 s later.
        if (col.gameObject.name.Contains("arrow_part"))
        {
            isCollised = true;
            TweenPosition.Begin(gameObject, 0, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, transform.position.z));
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            col.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            CancelInvoke();
            Invoke("checkCollisionWithBall", 0.3f);
        }


    }

    void checkCollisionWithBall()
    {
        if (isCollised)
        {
            controller.colorCircle.GetComponent<Animator>().enabled = false;
            // The arrow's own animator plays on failure, and restart turns it off again.
            gameObject.GetComponent<Animator>().enabled = true;
            controller.screenCollider.SetActive(false);
            controller.errorAudio.Play();
            Invoke("restart", 1f);
        }
    }
    void restart()
    {
        gameObject.GetComponent<Animator>().enabled = false;
        controller.restart();
    }

    private void OnTriggerExit2D(Collider2D col)
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
