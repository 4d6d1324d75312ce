/*
 * Tracks whether this number text overlaps another text whose value, added to its own, equals the
 * controller's number, and colours both green on a match. On exit it restores both colours and
 * clears isCollised, which the controller reads together with isTrueNum.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level047TextCollider : MonoBehaviour {
    private Level047Controller controller;
    public bool isTrueNum;
    public bool isCollised;
    private int currentNum;
    private Color startColor;

	// Use this for initialization
	void Start () {
	    controller = FindObjectOfType<Level047Controller>().GetComponent<Level047Controller>();
        // int.Parse throws if the text is not an integer.
        currentNum = int.Parse(GetComponent<Text>().text);
        startColor = gameObject.GetComponent<Text>().color;
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.name.Contains("Text"))
        {
            isCollised = true;
            // For example, this text 7 and the other 5 with number 12 make a match. Any other sum
            // resets both texts to this text's start colour.
            if(currentNum + int.Parse(col.gameObject.GetComponent<Text>().text) == controller.number)
            {
                isTrueNum = true;
                gameObject.GetComponent<Text>().color = Color.green;
                col.gameObject.GetComponent<Text>().color = Color.green;
            }
            else
            {
                isTrueNum = false;
                gameObject.GetComponent<Text>().color = startColor;
                col.gameObject.GetComponent<Text>().color = startColor;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if(col.gameObject.name.Contains("Text"))
        {
            gameObject.GetComponent<Text>().color = startColor;
            col.gameObject.GetComponent<Text>().color = startColor;
            isCollised = false;
        }
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
