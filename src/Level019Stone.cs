/*
 * Records which cat or dog sits on this stone: the first one to enter is kept while the stone is
 * occupied, and the stone is freed only when an object with that same name leaves.
 */
using UnityEngine;

public class Level019Stone : MonoBehaviour {

	public bool isCollised;

	public GameObject collisedObj;
	
	void Start () {
		
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.name.Contains("cat") && isCollised == false || col.gameObject.name.Contains("dog") && isCollised == false){
			isCollised = true;
			collisedObj = col.gameObject;
		}
	}

	void OnTriggerExit2D(Collider2D col){
		if(col.gameObject.name.Contains("cat") || col.gameObject.name.Contains("dog")){
			if(collisedObj.name == col.gameObject.name){
				isCollised = false;
			}
		}
	}

	void Update () {
		
	}
}
