/*
 * Gathers the circle and empty-slot objects that enter its triggers into arrCircles, each at most
 * once and in entry order. The controller clears the list before each sweep and then moves the
 * listed objects in that order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level048Collider : MonoBehaviour {
    public List<GameObject> arrCircles = new List<GameObject>();

	// Use this for initialization
	void Start () {
	    
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.name.Contains("blue_circle") || col.gameObject.name.Contains("green_circle")|| col.gameObject.name.Contains("red_circle") || col.gameObject.name.Contains("empty"))
        {
            if(!arrCircles.Contains(col.gameObject)) arrCircles.Add(col.gameObject);
        }

    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.name == "name_obj")
        {
            
        }
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
