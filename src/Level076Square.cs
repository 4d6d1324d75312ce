using UnityEngine;

public class Level076Square : MonoBehaviour {
	Level076Controller controller;
	// Use this for initialization
	void Start () {
		controller = FindObjectOfType<Level076Controller>().GetComponent<Level076Controller>();
	}

	/// <summary>
	/// Reports on press, not release; the controller judges whether the square was correct.
	/// </summary>
	void OnTouchDown (Vector2 pos) {
		controller.clickToSquare(gameObject);
	}

	void OnTouchUp () {


	}
	// Update is called once per frame
	void Update () {
		
	}
}
