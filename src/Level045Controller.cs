/*
 * Holds the ball level's shared objects and sounds and places the ball when the game is shown.
 * scaleGame waits 0.55 s, then enables the ball's collider and moves it to ballStartPos while
 * keeping the ball's own z. openDoor plays this object's sound and opens the object named "Exit".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level045Controller : MonoBehaviour {
    public GameObject swipeCollider;
    public GameObject ball;
    public GameObject ballStartPos;
    public AudioSource swipeAudio;
    public AudioSource magicAudio;
    public float moveDistance;

	// Use this for initialization
	void Start () {
	    
	}

    public void scaleGame()
    {
        Invoke("enableBallCollider", 0.55f);
    }

    private void enableBallCollider()
    {
        ball.GetComponent<CircleCollider2D>().enabled = true;
        ball.transform.position = new Vector3(ballStartPos.transform.position.x, ballStartPos.transform.position.y, ball.transform.position.z);
    }

    public void openDoor()
    {
        gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
