using UnityEngine;

public class ButtonBackGoMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is the Android back key; any error is logged and ignored.
		try {
			if (Input.GetKeyDown(KeyCode.Escape))
				Application.Instance.changeScene("MainMenu");
		} catch (System.Exception) {
			Debug.Log("ButtonBackGoMenu.class Error");
		}
	}
}
