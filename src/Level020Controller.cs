/*
 * Toggles a picture between its starting place and a centred view, and opens the exit once every
 * Level020Image shows its target colour.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level020Controller : MonoBehaviour {

	public GameObject image;

	public GameObject[] arrImages;

	public List<Color> arrColors = new List<Color>();

	bool isScaled;

	Vector3 startScale;

	Vector3 startPos;

	public AudioSource magicAudio;

	public AudioSource clickAudio;

	public AudioSource swipeAudio;
	
	/// <summary>
	/// Captures the position and scale that scaleImage restores on every second call.
	/// </summary>
	void Start () {
		startScale = image.transform.localScale;
		startPos = image.transform.position;
	}

	public void scaleImage(){
		if(isScaled == false){
			// Odd calls move the image to (0, 1) at scale 1, even calls return it to the captured
			// values, and every call plays the swipe sound.
			TweenPosition.Begin(image, 0.2f, new Vector3(0, 1, image.transform.position.z));
			TweenScale.Begin(image, 0.2f, new Vector3(1, 1, 1));
		} else {
			TweenPosition.Begin(image, 0.2f, startPos);
			TweenScale.Begin(image, 0.2f, startScale);
		}

		isScaled = !isScaled;

		swipeAudio.Play();
	}

	public void checkFinish(){
		int trueIndex = 0;

		for(int i = 0; i < arrImages.Length; i++){
			if(arrImages[i].GetComponent<Level020Image>().isTrueColor){
				trueIndex++;
			}
		}

		// This also holds when arrImages is empty, since 0 equals 0. Turning the colliders off
		// stops further taps before the door opens 1 s later.
		if(trueIndex == arrImages.Length){
			for(int i = 0; i < arrImages.Length; i++){
				arrImages[i].GetComponent<BoxCollider2D>().enabled = false;
			}

			Invoke("openDoor", 1.0f);
		}
	}

	public void openDoor(){
		gameObject.GetComponent<AudioSource>().Play();
		
		GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
	}

	void Update () {
		
	}
}
