using UnityEngine;

/// <summary>
/// Hint object that show and hide simply activate or deactivate.
/// </summary>
public class HelpPhoneTilt : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void show () {
		gameObject.SetActive(true);
	}

	public void hide () {
		gameObject.SetActive(false);
	}
}
