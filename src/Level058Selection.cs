/*
 * Tile of a pair: on touch it reads its pair number from the last character of its object name,
 * asks the controller on "Items" to open that pair, and plays its own sound.
 */
using UnityEngine;

public class Level058Selection : MonoBehaviour {
    public Level058Controller controller;
    public bool isSelected;

    void Start () {
        isSelected = false;
        controller = GameObject.Find("Items").GetComponent<Level058Controller>();
    }
	void Update () {
	}

    void OnTouchDown(Vector2 pos){
        // Only one trailing character is read, so names must end in a digit from 1 to 9; a
        // non-digit makes int.Parse throw.
        int currentSelection = int.Parse(gameObject.name.Substring(gameObject.name.Length-1)); 
        controller.openSelection(currentSelection);
        this.GetComponent<AudioSource>().Play();
    }
	
}
