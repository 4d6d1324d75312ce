/*
 * Collects text as the dragged word collider sweeps over buttons. Each entered object whose name
 * contains "Button" turns blue, adds its Canvas/Text text to the controller's currentWord and is
 * marked as part of the word. Entering the same button twice in one drag appends its text twice.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level046WordCollider : MonoBehaviour {
    public Sprite sprButtonBlue;
    private Level046Controller controller;

	// Use this for initialization
	void Start () {
        controller = FindObjectOfType<Level046Controller>().GetComponent<Level046Controller>();
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.name.Contains("Button"))
        {
            TweenColor.Begin(col.gameObject, 0.1f, Color.blue);
            controller.currentWord += col.gameObject.transform.Find("Canvas").gameObject.transform.Find("Text").GetComponent<Text>().text;
            col.gameObject.GetComponent<Level046Button>().isWordWriting = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.name == "Button")
        {
            
        }
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
