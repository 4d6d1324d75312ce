/*
 * Runs the number-box minigame: scaleMinigame grows it to full size at the origin and disables the
 * screen collider. checkFinish counts slots whose isTrueNumber is set. When every slot matches, it
 * plays a sound and disables the square's collider. One second later it shrinks the minigame, and
 * a second after that it plays its own audio and opens the exit.
 */
using UnityEngine;

public class Level074Controller : MonoBehaviour {

	public GameObject[] arrColliders;
	public GameObject square;
    public GameObject screenCollider;
	public AudioSource magicAudio;
	public AudioSource swipeAudio;
	public AudioSource clickAudio;
	
	void Start () {
		
	}

	public void scaleMinigame() {
        TweenScale.Begin(gameObject, 0.2f, new Vector3(1f, 1f, 1f));
		TweenPosition.Begin(gameObject, 0.2f, Vector3.zero);
		screenCollider.SetActive(false);
    }

	public void checkFinish() {	
		int result = 0;
		foreach(var i in arrColliders) {
			if(i.GetComponent<Level074BoxColliders>().isTrueNumber) {
				result++;
			}
		}
		// With an empty arrColliders the count 0 equals the length 0, so the finish runs at once.
		if (result == arrColliders.Length) {
			magicAudio.Play();
			print(result);
			Invoke("hideMinigame", 1);
			square.GetComponent<BoxCollider2D>().enabled = false;
		}
	}

	private void hideMinigame() {
		TweenScale.Begin(gameObject, 0.5f, new Vector3(0f, 0f, 0f));
		Invoke("openDoor", 1);
	}

	public void openDoor() {
		gameObject.GetComponent<AudioSource>().Play();
        GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
	}
	
	void Update () {
		
	}
}
