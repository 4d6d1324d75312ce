/*
 * Flags whether this ball overlaps an object whose name contains "lunka"; Level021Controller reads
 * this flag.
 */
using UnityEngine;

public class Level021Ball : MonoBehaviour {

	public bool isCollised;
	
	void Start () {
		
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.name.Contains("lunka")){
			isCollised = true;
		}
	}

	void OnTriggerExit2D(Collider2D col){
		if(col.gameObject.name.Contains("lunka")){
			isCollised = false;
		}
	}

	void Update () {
		
	}
}
