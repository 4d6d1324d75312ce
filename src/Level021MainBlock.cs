/*
 * Collects each ball or blue_cell that touches its trigger, without duplicates; exits remove
 * nothing, so the list lasts until Level021Controller clears it.
 */
using System.Collections;
using UnityEngine;

public class Level021MainBlock : MonoBehaviour {

	public ArrayList arrColCells = new ArrayList();

	public bool isCollised;
	
	void Start () {
		
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.name.Contains("ball") || col.gameObject.name.Contains("blue_cell")){
			if(!arrColCells.Contains(col.gameObject)){
				arrColCells.Add(col.gameObject);
			}
		}
	}

	void OnTriggerExit2D(Collider2D col){
		
	}

	void Update () {
		
	}
}
