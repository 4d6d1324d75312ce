/*
 * On Escape, calls OnClick on the Settings component of the object named ButtonMenu, but only
 * while that object's BoxCollider is enabled.
 */
using UnityEngine;

public class ButtonBackShowGameMenu : MonoBehaviour {

	private GameObject btnSetting;

	void Start () {
		btnSetting = GameObject.Find ("ButtonMenu").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
			// Any exception here is caught and only logged.
			try {
				if (Input.GetKeyDown(KeyCode.Escape) && btnSetting.GetComponent<BoxCollider>().enabled == true)
					btnSetting.GetComponent<Settings>().OnClick ();
		} catch (System.Exception) {
			Debug.Log("ButtonBackShowGameMenu.class Error");
		}
	}
}
