using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Has no behaviour; it only marks an object as a button for this room.
/// </summary>
public class Level048Button : MonoBehaviour {


	// Use this for initialization
	void Start () {
	    
	}

	// Update is called once per frame
	void Update () {
	    
	}
}
