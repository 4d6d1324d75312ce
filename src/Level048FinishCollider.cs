/*
 * Reports whether a circle of finishColor sits on this target. Any entering object whose name
 * contains finishColor sets isCollised and becomes the remembered object, replacing any earlier
 * one. Only the remembered object leaving clears the flag.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level048FinishCollider : MonoBehaviour {
    public enum StartColors
    {
        blue,
        green,
        red
    }
    public bool isCollised;
    public string finishColor;
    GameObject collisedObj;

	// Use this for initialization
	void Start () {
        print(StartColors.blue);
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.name.Contains(finishColor))
        {
            isCollised = true;
            collisedObj = col.gameObject;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if(col.gameObject.name.Contains(finishColor) && collisedObj == col.gameObject)
        {
            isCollised = false;
        }
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
