/*
 * Shows the box's number in its label and records its starting sprite colour so it can be restored
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level074Box : MonoBehaviour {
	public Color startColor;
	public int number;
	public Text text;

	void Start () {
		text.text = "" + number;
		startColor = GetComponent<SpriteRenderer>().color;
	}
	
	void Update () {
		
	}
}
