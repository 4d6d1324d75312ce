/*
 * Runs a memory minigame. Five different child squares whose names contain "square" light up blue
 * one per second, and the player must then tap them in any order. A wrong tap resets the count and
 * re-enables and whitens every shown square. The fifth correct tap disables all squares, slides
 * the minigame away and opens the Exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level076Controller : MonoBehaviour {
	private List<GameObject> arrSquares = new List<GameObject>();
	/// <summary>
	/// Squares shown in the sequence, without repeats, because rotate redraws a duplicate.
	/// </summary>
	private List<GameObject> rotatetSquares = new List<GameObject>();
	public GameObject screenCollider;
	private GameObject square;
	public AudioSource magicAudio;
	public AudioSource errorAudio;
	public AudioSource clickAudio;
	public AudioSource beepAudio;

	private int trueCount;
	// Use this for initialization
	void Start () {
		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild(i).gameObject.name.Contains("square")) {
				arrSquares.Add(transform.GetChild(i).gameObject);
			}
		}
		Invoke("rotate",0.4f);
	}

	public void clickToSquare(GameObject pressedsquare) {
		if (rotatetSquares.Contains(pressedsquare) ) {
			TweenColor.Begin(pressedsquare,0.2f, Color.green);
			beepAudio.Play();
			pressedsquare.GetComponent<BoxCollider2D>().enabled = false;
			trueCount++;
			// Each correct tap disables its square, so the count reaches 5 only after five
			// different shown squares are tapped.
			if (trueCount == 5) {
				magicAudio.Play();
				for (int i = 0; i < arrSquares.Count; i++) 
				{
					arrSquares[i].GetComponent<BoxCollider2D>().enabled = false;
				}
				Invoke("hideMinigame",0.5f);

				return;
			}
		} else {

			errorAudio.Play();
			for (int i = 0; i < rotatetSquares.Count; i++) {
				rotatetSquares[i].GetComponent<BoxCollider2D>().enabled = true;
				TweenColor.Begin (rotatetSquares[i],0.1f, Color.white);
			}
			trueCount = 0;
		}

	}

	void hideMinigame () {
		TweenPosition.Begin(gameObject,0.5f, new Vector3(5f,0,0));
		Invoke("openDoor",0.5f);
	}

	void openDoor () {
		gameObject.GetComponent<AudioSource>().Play();
		GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
	}

	void rotate () {
		// Each new step whitens the previous square, so only one square is blue at a time.
		if (square != null) {
			TweenColor.Begin(square, 0.2f, Color.white);
		}
		square = arrSquares[getRandom()];
		// A repeat is redrawn, so arrSquares must hold at least five squares for the sequence to
		// finish.
		if (rotatetSquares.Contains(square) ) {
			rotate ();
			return;
		}
		beepAudio.Play();
		TweenColor.Begin (square, 0.2f, Color.blue);
		rotatetSquares.Add(square);
		if (rotatetSquares.Count < 5) {
			Invoke("rotate",1);
		} else {
			Invoke ("setColor",1);
			// screenCollider is turned off only once the fifth square has been shown.
			screenCollider.SetActive(false);
		}
	}
	void setColor () {
		// Whitens the last shown square, which no later rotate call will reset.
		TweenColor.Begin(square,0.2f, Color.white);
	}
	int getRandom() {
		return Random.Range(0,arrSquares.Count);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
