/*
 * Each slot remembers the last "box" object to enter its trigger. preRotate slides that box to
 * where nextSlot's box sits, keeping its own z. Leaving the trigger does not clear collisedBox.
 */
using UnityEngine;

public class Level074Collider : MonoBehaviour {
    public GameObject nextSlot;
    public GameObject collisedBox;
    
    private Vector3 newPosition;
    
	void Start () {
		
	}

	public void preRotate() {
		// The target is read now, but the tween starts 0.1 s later, so slots that read targets in
		// the same frame see positions from before any box moves.
		newPosition = new Vector3(nextSlot.GetComponent<Level074Collider>().collisedBox.transform.position.x, nextSlot.GetComponent<Level074Collider>().collisedBox.transform.position.y, collisedBox.transform.position.z);
        Invoke("rotate", 0.1f);
    }

    private void rotate()
	{
		TweenPosition.Begin(collisedBox, 0.2f, newPosition);
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.name.Contains("box"))
		{
			collisedBox = col.gameObject;
		}
    }

	void OnTriggerExit2D(Collider2D col) {
		if (col.gameObject.name.Contains("box"))
		{
		}
    }
	
	void Update () {
		
	}
}
