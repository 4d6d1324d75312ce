/*
 * A tile that a tap rotates and a swipe of more than 20 units moves one unit in the dominant
 * direction. A swipe first shifts the BoxCollider2D half a unit toward the move, so
 * OnTriggerEnter2D can set isCollised before move runs 0.2 s later. A border hit cancels the move.
 * disableFlags then restores the flags and the collider. After a tap, preRotate is called on every
 * child, and the controller's checkFinish runs once the collider is re-enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level074Square : MonoBehaviour {
	/// <summary>
	/// Filled in Start with every direct child, each expected to carry the Level074Collider that
	/// rotate calls.
	/// </summary>
	private List<GameObject> arrColliders = new List<GameObject>();
	public bool isSwipeTop;
	public bool isSwipeBottom;
	public bool isSwipeLeft;
	public bool isSwipeRight;
	public bool isCollised;
	public bool isSwiped;
	private Level074Controller controller;
	// Use this for initialization
	void Start () {
		controller = FindObjectOfType<Level074Controller>().GetComponent<Level074Controller>();
		for (int i = 0; i < transform.childCount; i++) {
			arrColliders.Add(transform.GetChild(i).gameObject);
		}
	}
	
	Vector2 swipeStartPos;
	void OnTouchDown (Vector2 pos) {
		swipeStartPos = pos;
	}
	/// <summary>
	/// A touch that ended a swipe only clears isSwiped, so a drag is never also counted as a tap.
	/// </summary>
	void OnTouchUp () {
		if (isSwiped) {
			isSwiped = false;
			return;
		}
		// The collider stays off for 0.1 s until rotate and then 0.35 s more until enableCollider,
		// which blocks new touches during the turn.
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		Invoke("rotate",0.1f);
		controller.clickAudio.Play();
	}

	void OnTouchDrag (Vector2 pos) {
		if (isSwiped) {
			return;
		}
		// Example: a drag from (0,0) to (25,10) covers about 26.9 units, which is over 20, and 25
		// exceeds 10, so the tile swipes right.
		if (Vector2.Distance(pos, swipeStartPos) > 20) {
			if (Mathf.Abs (pos.x - swipeStartPos.x) > Mathf.Abs (pos.y - swipeStartPos.y)) {
				if (pos.x > swipeStartPos.x) {
					swipeRight ();
					isSwiped = true;
				} else {
					swipeLeft ();
					isSwiped = true;
				}
			} else {
				if(pos.y > swipeStartPos.y) {
					swipeTop();
					isSwiped = true;
				} else {
					swipeBottom();
					isSwiped = true;
				}
			}
		}
	}

	public void swipeTop () {
		isSwipeTop = true;
		// Shifting the collider half a unit ahead lets it reach a border in the target cell before
		// move checks isCollised.
		gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.5f);
		Invoke("move",0.2f);
	}

	public void swipeBottom () {
		isSwipeBottom = true;
		gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0, -0.5f);
		Invoke("move",0.2f);
	}

	public void swipeLeft () {
		isSwipeLeft = true;
		gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(-0.5f, 0);
		Invoke("move",0.2f);
	}

	public void swipeRight () {
		isSwipeRight = true;
		gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0.5f, 0);
		Invoke("move",0.2f);
	}

	void move () {
		// If a border was hit, the tile stays put and only the flags are reset.
		if (!isCollised) {
			controller.swipeAudio.Play();
			if (isSwipeLeft) {
				TweenPosition.Begin(gameObject,0.2f, new Vector3((transform.position.x) - 1,transform.position.y,transform.position.z));
			}
			if (isSwipeRight) {
				TweenPosition.Begin(gameObject,0.2f, new Vector3((transform.position.x) + 1,transform.position.y,transform.position.z));
			}
			if (isSwipeTop) {
				TweenPosition.Begin(gameObject,0.2f, new Vector3(transform.position.x,(transform.position.y) + 1,transform.position.z));
			}
			if (isSwipeBottom) {
				TweenPosition.Begin(gameObject,0.2f, new Vector3(transform.position.x,(transform.position.y) - 1,transform.position.z));
			}
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
		}
		// 0.22 s outlasts the 0.2 s tween, so flags, offset and collider are restored after the
		// move finishes.
		Invoke("disableFlags",0.22f);
	}
	
	void disableFlags () { 
		isSwipeRight = false;
		isSwipeLeft = false;
		isSwipeTop = false;
		isCollised = false;
		gameObject.GetComponent<BoxCollider2D>().enabled = true;
		gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0);
		isSwipeBottom = false;
	}

	void rotate () {
		// The rotation is skipped while a swipe is in progress, but the collider is still
		// re-enabled afterwards.
		if (!isSwipeTop && !isSwipeBottom && !isSwipeLeft && !isSwipeRight) {
			for (int i = 0; i < arrColliders.Count; i++) {
				arrColliders [i].GetComponent<Level074Collider>().preRotate();
			}
		}
		Invoke("enableCollider",0.35f);
	}
	void enableCollider () {
		gameObject.GetComponent<BoxCollider2D>().enabled = true;
		controller.checkFinish();
	}

	void OnTriggerEnter2D (Collider2D col) {
		// Any collider whose name contains "border" blocks the move.
		if (col.gameObject.name.Contains("border")) {
			isCollised = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
