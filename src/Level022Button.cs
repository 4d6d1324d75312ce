/*
 * Tracks whether this block's collider touches an object whose name contains "Button" or
 * "Collider". When the object named "ButtonMain" meets "exit", it tells the Items controller to
 * finish the level.
 */
using UnityEngine;

public class Level022Button : MonoBehaviour {

	public bool isCollised;
	
	void Start () {
		
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.name.Contains("Button") || col.gameObject.name.Contains("Collider")){
			isCollised = true;
		}

		if(gameObject.name == "ButtonMain" && col.gameObject.name == "exit"){
			GameObject.Find("Items").GetComponent<Level022Contoller>().hideMainBlock();
		}
	}

	void OnTriggerExit2D(Collider2D col){
		if(col.gameObject.name.Contains("Button") || col.gameObject.name.Contains("Collider")){
			isCollised = false;
		}
	}

	void Update () {
		
	}
}
