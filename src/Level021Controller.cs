/*
 * Slides a block one grid step per swipe, pushes a ball that sits next to it, and wins when every
 * ball has isCollised set. A swipe sets one direction flag, and enableCollider jumps a probe
 * collider two steps ahead so that Level021MainBlock collects what it touches. 0.15 s later,
 * checkDirection moves, pushes or refuses. bigCollider is off from each swipe until that swipe
 * resolves.
 */
using UnityEngine;

public class Level021Controller : MonoBehaviour {

	/// <summary>
	/// Length of one grid step; the probe jumps twice this distance, 1.52.
	/// </summary>
	float distance = 0.76f;

	public GameObject[] arrBalls;

	public GameObject mainBlock;

	public GameObject mainBlockCollider;

	public GameObject bigCollider;

	bool isSwipeTop;
	bool isSwipeBottom;
	bool isSwipeLeft;
	bool isSwipeRight;

	public AudioSource magicAudio;

	public AudioSource swipeAudio;
	
	void Start () {

	}

	public void swipeTop(){
		isSwipeTop = true;

		enableCollider();
	}

	public void swipeBottom(){
		isSwipeBottom = true;

		enableCollider();
	}

	public void swipeLeft(){
		isSwipeLeft = true;

		enableCollider();
	}

	public void swipeRight(){
		isSwipeRight = true;

		enableCollider();
	}

	/// <summary>
	/// The hit list is cleared first so that only this probe's contacts count, and the zero-length
	/// tween places the probe at once.
	/// </summary>
	void enableCollider(){
		mainBlock.GetComponent<Level021MainBlock>().arrColCells.Clear();

		if(isSwipeTop){
			TweenPosition.Begin(mainBlockCollider, 0.0f, new Vector3(mainBlockCollider.transform.localPosition.x, mainBlockCollider.transform.localPosition.y + distance * 2, mainBlockCollider.transform.localPosition.z));
		} else if(isSwipeBottom){
			TweenPosition.Begin(mainBlockCollider, 0.0f, new Vector3(mainBlockCollider.transform.localPosition.x, mainBlockCollider.transform.localPosition.y - distance * 2, mainBlockCollider.transform.localPosition.z));
		} else if(isSwipeRight){
			TweenPosition.Begin(mainBlockCollider, 0.0f, new Vector3(mainBlockCollider.transform.localPosition.x + distance * 2, mainBlockCollider.transform.localPosition.y, mainBlockCollider.transform.localPosition.z));
		} else if(isSwipeLeft){
			TweenPosition.Begin(mainBlockCollider, 0.0f, new Vector3(mainBlockCollider.transform.localPosition.x - distance * 2, mainBlockCollider.transform.localPosition.y, mainBlockCollider.transform.localPosition.z));
		}

		// The delay lets the trigger callbacks fill arrColCells before checkDirection reads it.
		Invoke("checkDirection", 0.15f);

		bigCollider.SetActive(false);
	}

	void checkDirection(){
		// The probe goes back to the block before the decision, so the next swipe starts from
		// there.
		mainBlockCollider.transform.localPosition = Vector3.zero;
		
		// The block moves freely when nothing was hit, or when the single hit is more than 0.8
		// from it. With a 0.76 step, an adjacent cell sits at 0.76, under that limit, and a cell
		// two steps off sits at 1.52, over it. arrColCells[0] is read only when the list is not
		// empty.
		if(mainBlock.GetComponent<Level021MainBlock>().arrColCells.Count == 0 || Vector3.Distance((mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition, mainBlock.transform.localPosition) > 0.8f && mainBlock.GetComponent<Level021MainBlock>().arrColCells.Count == 1){
			move();
		} else if(mainBlock.GetComponent<Level021MainBlock>().arrColCells.Count == 1 && Vector3.Distance((mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition, mainBlock.transform.localPosition) < 0.8f && (mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).name.Contains("ball")){
			if(isSwipeTop){
				TweenPosition.Begin((mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject), 0.1f, new Vector3((mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition.x, (mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition.y + distance, (mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition.z));
			} 
			
			if(isSwipeBottom){
				TweenPosition.Begin((mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject), 0.1f, new Vector3((mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition.x, (mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition.y - distance, (mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition.z));
			} 
			
			if(isSwipeLeft){
				TweenPosition.Begin((mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject), 0.1f, new Vector3((mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition.x - distance, (mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition.y, (mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition.z));
			} 
			
			if(isSwipeRight){
				TweenPosition.Begin((mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject), 0.1f, new Vector3((mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition.x + distance, (mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition.y, (mainBlock.GetComponent<Level021MainBlock>().arrColCells[0] as GameObject).transform.localPosition.z));
			}

			move();
		} else {
			isSwipeTop = false;
			isSwipeBottom = false;
			isSwipeRight = false;
			isSwipeLeft = false;

			bigCollider.SetActive(true);
		}
	}

	void move(){
		if(isSwipeTop){
			TweenPosition.Begin(mainBlock, 0.1f, new Vector3(mainBlock.transform.localPosition.x, mainBlock.transform.localPosition.y + distance, mainBlock.transform.localPosition.z));
		} 
		
		if(isSwipeBottom){
			TweenPosition.Begin(mainBlock, 0.1f, new Vector3(mainBlock.transform.localPosition.x, mainBlock.transform.localPosition.y - distance, mainBlock.transform.localPosition.z));
		} 
		
		if(isSwipeLeft){
			TweenPosition.Begin(mainBlock, 0.1f, new Vector3(mainBlock.transform.localPosition.x - distance, mainBlock.transform.localPosition.y, mainBlock.transform.localPosition.z));
		} 
		
		if(isSwipeRight){
			TweenPosition.Begin(mainBlock, 0.1f, new Vector3(mainBlock.transform.localPosition.x + distance, mainBlock.transform.localPosition.y, mainBlock.transform.localPosition.z));
		}

		swipeAudio.Play();
		
		// The flags must be cleared because enableCollider tests them in an else-if chain, where a
		// stale flag would override the next swipe.
		isSwipeTop = false;
		isSwipeBottom = false;
		isSwipeRight = false;
		isSwipeLeft = false;

		Invoke("checkFinish", 0.15f);
	}

	void checkFinish(){
		int ind = 0;

		// The first ball without isCollised turns bigCollider back on and ends the count; once
		// every ball is counted, bigCollider stays off.
		for(int i = 0; i < arrBalls.Length; i++){
			if(arrBalls[i].GetComponent<Level021Ball>().isCollised){
				ind++;
			} else {
				bigCollider.SetActive(true);
				break;
			}
		}

		if(ind == arrBalls.Length){
			Invoke("hideDesk", 0.5f);

			magicAudio.Play();
		}
	}

	void hideDesk(){
		// Slides this object to x 5 over 1 s, and the exit opens 1.5 s later.
		TweenPosition.Begin(gameObject, 1.0f, new Vector3(5, gameObject.transform.position.y, 0));

		Invoke("openDoor", 1.5f);
	}

	/// <summary>
	/// Plays this object's own AudioSource and tells the object named "Exit" to open.
	/// </summary>
	public void openDoor(){
		gameObject.GetComponent<AudioSource>().Play();
		
		GameObject.Find("Exit").GetComponent<Exit>().openDelayed_1();
	}

	void Update () {
		
	}
}
