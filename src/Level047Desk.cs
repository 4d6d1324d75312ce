/*
 * Turns a tapped desk by 60° and has the controller check the puzzle after each turn. The desk's
 * collider stays off for 0.25 s so a turn can finish before the next tap. After that delay,
 * enableCollider turns it back on and calls checkFinish.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level047Desk : MonoBehaviour {
    private Level047Controller controller;
    public bool isTrueNum;
    private int[] angles;

	// Use this for initialization
	void Start () {
	    controller = FindObjectOfType<Level047Controller>().GetComponent<Level047Controller>();
	}

    private void OnTouchDown(Vector2 pos)
    {
        gameObject.GetComponent<CircleCollider2D>().enabled = false;
        controller.clockAudio.Play();
        // Near 300° the turn is handled separately. For z = 300, |300 + 60 - 360| = 0 < 1, so the
        // tween stops at 359.9 and rotate sets the angle to exactly 0 after 0.25 s.
        if (Mathf.Abs(gameObject.transform.eulerAngles.z + 60 - 360) < 1)
        {
            TweenRotation.Begin(gameObject, 0.2f, Quaternion.Euler(new Vector3(0, 0, gameObject.transform.eulerAngles.z + 59.9f)));
            Invoke("rotate", 0.25f);
        }
        else
        {
            TweenRotation.Begin(gameObject, 0.2f, Quaternion.Euler(new Vector3(0, 0, gameObject.transform.eulerAngles.z + 60)));
        }
        Invoke("enableCollider", 0.25f);
    }

    private void OnTouchUp()
    {
        
    }

    private void enableCollider()
    {
        gameObject.GetComponent<CircleCollider2D>().enabled = true;
        controller.checkFinish();
    }

    private void rotate()
    {
        TweenRotation.Begin(gameObject, 0, Quaternion.Euler(new Vector3(0, 0, 0)));
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
