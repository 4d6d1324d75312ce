/*
 * A slot trigger that checks whether an entering object whose name contains "box" carries
 * trueNumber. It records the result in isTrueNumber and tints the box green on a match, or back to
 * its start colour otherwise.
 */
using UnityEngine;

public class Level074BoxColliders : MonoBehaviour {
    public int trueNumber;
	public bool isTrueNumber;

	void Start () {
		
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.name.Contains("box"))
		{
			if (col.gameObject.GetComponent<Level074Box>().number == trueNumber)
			{
				isTrueNumber = true;
				col.gameObject.GetComponent<SpriteRenderer>().color = new Color32(71, 203, 110, 255);
			}
			else
			{
				isTrueNumber = false;
				col.gameObject.GetComponent<SpriteRenderer>().color = col.gameObject.GetComponent<Level074Box>().startColor;
			}
		}
    }
	
	void Update () {
		
	}
}
