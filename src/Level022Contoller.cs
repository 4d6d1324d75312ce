/*
 * Slides one block per swipe by a 0.68 step, but only when a collider nudged ahead of it meets
 * nothing. A swipe sets a direction flag, enableCollider shifts the block's BoxCollider2D half a
 * unit that way, and move reads the block's Level022Button flag 0.1 s later. When ButtonMain
 * reaches the exit, hideMainBlock runs the closing sequence.
 */
using UnityEngine;

public class Level022Contoller : MonoBehaviour {

	public GameObject[] arrBlocks;

	public GameObject mainBlock;

	Vector3 newPosition = Vector3.zero;

	float distance = 0.68f;

	/// <summary>
	/// The block chosen by the latest swipe; move reads it after the 0.1 s delay.
	/// </summary>
	GameObject moveObj;

	bool isSwipeTop;
	bool isSwipeBottom;
	bool isSwipeRight;
	bool isSwipeLeft;

	public AudioSource magicAudio;

	public AudioSource swipeAudio;
	
	void Start () {
		
	}

	public void swipeTop(GameObject go){
		isSwipeTop = true;

		enableCollider(go);
	}

	public void swipeBottom(GameObject go){
		isSwipeBottom = true;

		enableCollider(go);
	}

	public void swipeLeft(GameObject go){
		isSwipeLeft = true;

		enableCollider(go);
	}

	public void swipeRight(GameObject go){
		isSwipeRight = true;

		enableCollider(go);
	}

	void enableCollider(GameObject go){
		// rotation.z is the quaternion's z component, so any nonzero rotation takes the else
		// branch. There the offsets use the other local axis: top and bottom become +x and -x, and
		// right and left become -y and +y.
		if(go.transform.rotation.z == 0){
			if(isSwipeTop){
				go.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.5f);
			} else if(isSwipeBottom){
				go.GetComponent<BoxCollider2D>().offset = new Vector2(0, -0.5f);
			} else if(isSwipeRight){
				go.GetComponent<BoxCollider2D>().offset = new Vector2(0.5f, 0);
			} else if(isSwipeLeft){
				go.GetComponent<BoxCollider2D>().offset = new Vector2(-0.5f, 0);
			}
		} else {
			if(isSwipeTop){
				go.GetComponent<BoxCollider2D>().offset = new Vector2(0.5f, 0);
			} else if(isSwipeBottom){
				go.GetComponent<BoxCollider2D>().offset = new Vector2(-0.5f, 0);
			} else if(isSwipeRight){
				go.GetComponent<BoxCollider2D>().offset = new Vector2(0, -0.5f);
			} else if(isSwipeLeft){
				go.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.5f);
			}
		}
		
		moveObj = go;

		Invoke("move", 0.1f);
	}

	void move(){
		// A touch while the collider was shifted means something lies ahead, so the block stays
		// where it is.
		if(moveObj.GetComponent<Level022Button>().isCollised == false){
			if(isSwipeTop){
				TweenPosition.Begin(moveObj, 0.1f, new Vector3(moveObj.transform.position.x, moveObj.transform.position.y + distance, moveObj.transform.position.z));
			} 
			
			if(isSwipeBottom){
				TweenPosition.Begin(moveObj, 0.1f, new Vector3(moveObj.transform.position.x, moveObj.transform.position.y - distance, moveObj.transform.position.z));
			} 
			
			if(isSwipeLeft){
				TweenPosition.Begin(moveObj, 0.1f, new Vector3(moveObj.transform.position.x - distance, moveObj.transform.position.y, moveObj.transform.position.z));
			} 
			
			if(isSwipeRight){
				TweenPosition.Begin(moveObj, 0.1f, new Vector3(moveObj.transform.position.x + distance, moveObj.transform.position.y, moveObj.transform.position.z));
			}

			swipeAudio.Play();

			// All block colliders go off during the 0.1 s slide and come back with enableBlocks
			// 0.11 s later.
			disableBlocks();
		}

		// The offset is reset whether or not the block moved.
		moveObj.GetComponent<BoxCollider2D>().offset = Vector2.zero;

		isSwipeTop = false;
		isSwipeBottom = false;
		isSwipeRight = false;
		isSwipeLeft = false;

		Invoke("enableBlocks", 0.11f);
	}

	void disableBlocks(){
		for(int i = 0; i < arrBlocks.Length; i++){
			arrBlocks[i].GetComponent<BoxCollider2D>().enabled = false;
		}
	}

	void enableBlocks(){
		for(int i = 0; i < arrBlocks.Length; i++){
			arrBlocks[i].GetComponent<BoxCollider2D>().enabled = true;
		}
	}

	public void hideMainBlock(){
		// Cancels any pending move and enableBlocks calls, so the block colliders switched off
		// below stay off.
		CancelInvoke();

		TweenPosition.Begin(mainBlock, 0.5f, new Vector3(4, mainBlock.transform.position.y, mainBlock.transform.position.z));

		magicAudio.Play();

		disableBlocks();

		Invoke("hideMinigame", 1.0f);
	}

	void hideMinigame(){
		TweenPosition.Begin(gameObject, 0.5f, new Vector3(6, 0, 0));

		Invoke("openDoor", 1f);
	}

	public void openDoor(){
		gameObject.GetComponent<AudioSource>().Play();
		
		GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
	}

	void Update () {
		
	}
}
