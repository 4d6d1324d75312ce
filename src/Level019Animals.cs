/*
 * Moves a tapped animal onto a free stone one or two steps away on the side it faces, then asks
 * Level019Controller to judge the board. OnTouchDown picks the stone and starts a hop toward it.
 * toPos lands the animal on the stone 0.26 s later, and checkFinish runs 0.3 s after that, with
 * emptyStone carrying the target between these delayed calls.
 */
using UnityEngine;

public class Level019Animals : MonoBehaviour {

	Level019Controller controller;

	/// <summary>
	/// Target stone from the last tap; toPos reads it after a delay, so it must still hold that
	/// stone when toPos runs.
	/// </summary>
	GameObject emptyStone;

	void Start () {
		controller = FindObjectOfType<Level019Controller>().GetComponent<Level019Controller>();
	}
	
	void OnTouchDown(Vector2 pos){
		emptyStone = null;

		controller.clickAudio.Play();

		// A negative x scale searches to the right (larger x); a positive one searches to the
		// left.
		if(gameObject.transform.localScale.x < 0){
			emptyStone = getEmptyPosDog();
		} else {
			emptyStone = getEmptyPosCat();
		}

		if(emptyStone != null){
			controller.collider.SetActive(true);

			// A stone more than 0.7 away is two steps off. From x 0, a stone at 1.35 gives a high
			// hop to 1.35 - 0.68 = 0.67 and y + 1.0, while a stone at 0.65 gives a low hop to 0.31
			// and y + 0.3.
			if(Mathf.Abs(transform.position.x - emptyStone.transform.position.x) > 0.7f){
				if(gameObject.transform.localScale.x < 0){
					TweenPosition.Begin(gameObject, 0.25f, new Vector3(emptyStone.transform.position.x - 0.68f, transform.position.y + 1.0f, transform.position.z));
				} else {
					TweenPosition.Begin(gameObject, 0.25f, new Vector3(emptyStone.transform.position.x + 0.68f, transform.position.y + 1.0f, transform.position.z));
				}
			} else {
				if(gameObject.transform.localScale.x < 0){
					TweenPosition.Begin(gameObject, 0.25f, new Vector3(emptyStone.transform.position.x - 0.34f, transform.position.y + 0.3f, transform.position.z));
				} else {
					TweenPosition.Begin(gameObject, 0.25f, new Vector3(emptyStone.transform.position.x + 0.34f, transform.position.y + 0.3f, transform.position.z));
				}
			}

			// Fires just after the 0.25 s hop has finished.
			Invoke("toPos", 0.26f);
		}
	}

	void toPos(){
		TweenPosition.Begin(gameObject, 0.25f, new Vector3(emptyStone.transform.position.x, emptyStone.transform.position.y + 0.4f, transform.position.z));

		Invoke("checkFinish", 0.3f);
	}

	void checkFinish(){
		controller.checkFinish();
	}

	/// <summary>
	/// First looks for a free stone whose x lies strictly between 0.6 and 0.7 to the right, then
	/// for one between 1.3 and 1.4. It returns null if neither exists, and the tap then only plays
	/// the click.
	/// </summary>
	GameObject getEmptyPosDog(){
		GameObject obj = null;

		for(int i = 0; i < controller.arrStones.Length; i++){
			if(controller.arrStones[i].GetComponent<Level019Stone>().isCollised == false && 
				gameObject.transform.position.x + 0.7f > controller.arrStones[i].transform.position.x && 
				gameObject.transform.position.x + 0.6f < controller.arrStones[i].transform.position.x){
				obj = controller.arrStones[i];
				return obj;
			}
		}	

		for(int i = 0; i < controller.arrStones.Length; i++){
			if(controller.arrStones[i].GetComponent<Level019Stone>().isCollised == false && 
				gameObject.transform.position.x + 1.4f > controller.arrStones[i].transform.position.x && 
				gameObject.transform.position.x + 1.3f < controller.arrStones[i].transform.position.x){
				obj = controller.arrStones[i];
				return obj;
			}
		}	

		return obj;
	}

	/// <summary>
	/// Mirrors getEmptyPosDog, with the same two windows on the left.
	/// </summary>
	GameObject getEmptyPosCat(){
		GameObject obj = null;

		for(int i = 0; i < controller.arrStones.Length; i++){
			if(controller.arrStones[i].GetComponent<Level019Stone>().isCollised == false && 
				gameObject.transform.position.x - 0.7f < controller.arrStones[i].transform.position.x && 
				gameObject.transform.position.x - 0.6f > controller.arrStones[i].transform.position.x){
				obj = controller.arrStones[i];
				return obj;
			}
		}

		for(int i = 0; i < controller.arrStones.Length; i++){
			if(controller.arrStones[i].GetComponent<Level019Stone>().isCollised == false && 
				gameObject.transform.position.x - 1.4f < controller.arrStones[i].transform.position.x && 
				gameObject.transform.position.x - 1.3f > controller.arrStones[i].transform.position.x){
				obj = controller.arrStones[i];
				return obj;
			}
		}	

		return obj;
	}
	
	void OnTouchUp(){
		
	}
	
	void Update () {
		
	}
}
