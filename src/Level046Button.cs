/*
 * Lets a pressed button drag the shared word collider. Touch down moves the collider onto this
 * button at z = -1, and Update keeps it under the mouse while held. Touch up parks it at (-5, -5)
 * and has the controller check the collected word.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level046Button : MonoBehaviour {
    private Level046Controller controller;
    private bool isTouchDown;
    public bool isWordWriting;

	// Use this for initialization
	void Start () {
	    controller = FindObjectOfType<Level046Controller>().GetComponent<Level046Controller>();
	}

    private void OnTouchDown(Vector2 pos)
    {
        controller.wordCollider.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -1);
        isTouchDown = true;
    }

    private void OnTouchDrag(Vector2 pos)
    {
        
    }

    private void OnTouchUp()
    {
        isTouchDown = false;
        controller.wordCollider.transform.position = new Vector3(-5, -5, controller.wordCollider.transform.position.z);
        controller.checkWord();
    }

	// Update is called once per frame
	void Update () {
        if(isTouchDown)
        {
            controller.wordCollider.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
	}
}
