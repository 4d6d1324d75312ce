/*
 * Runs a box minigame: scaleMinigame tweens it into view, isFinish counts busy Level039Box
 * components, and a win chains hideMinigame and then openDoor through timed Invoke calls.
 */
using UnityEngine;

public class Level039Controller : MonoBehaviour {

	public bool isStart = true;

	public GameObject[] arrBoxes;
	public GameObject collider;
	public GameObject ball;
	public GameObject screenCollider;

	public AudioSource magicAudio;
	public AudioSource clickAudio;
	public AudioSource swipeAudio;
	public AudioSource breakAudio;

	void Start () {
		
	}
	
	public void scaleMinigame() {
		TweenPosition.Begin (this.gameObject, 0.3f, Vector3.zero);
		TweenScale.Begin (this.gameObject, 0.3f, Vector3.one);
		screenCollider.SetActive (false);
		swipeAudio.Play ();
	}

	public bool isFinish() {
		int count = 0;
		for (int i = 0; i < arrBoxes.Length; i++) {
			if (arrBoxes [i].GetComponent<Level039Box> ().isBusy) {
				count++;
			}
		}

		// Finishes only when exactly all but one box is busy; with 5 boxes, exactly 4 must be
		// busy.
		if (count == arrBoxes.Length - 1) {
			magicAudio.Play ();
			// Invoke looks up methods by string name, so renaming hideMinigame or openDoor breaks
			// the chain without any compile error.
			Invoke ("hideMinigame", 1);
			return true;
		}
		return false;
	}

	void hideMinigame() {
		TweenPosition.Begin (this.gameObject, 1, new Vector3 (5,0));
		Invoke ("openDoor", 1.2f);
	}

	public void showMenu() {
		FindObjectOfType<Settings> ().GetComponent<Settings> ().OnClick ();
	}

	public void openDoor() {
		this.gameObject.GetComponent<AudioSource> ().Play ();
		GameObject.Find ("Exit").GetComponent<Exit> ().openDelayed_1 ();
	}
	
	void Update () {
		
	}
}
