/*
 * Pushes the attached Rigidbody2D every frame with arrow keys on desktop or with device tilt
 * elsewhere, scaled by power; isX and isY can zero either axis.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class AccelerometerListener : MonoBehaviour {

	public bool isX = true;
	public bool isY = true;
	public float power = 1f;
	bool isDesktop;
	Vector2 force = new Vector3(0f,0f,0f);

	void Awake () {
		// The platform flag is read once here, so later changes to ExtraManager.isDesktop are
		// ignored.
		isDesktop = ExtraManager.isDesktop;
	}
	
	// Update is called once per frame
	void Update () {
		if (isDesktop) {
			force = Vector2.zero;
			if (Input.GetKey(KeyCode.LeftArrow)) {
				force.x = -power;
			}
			// When both keys of an axis are held, the later check wins, so right beats left and
			// down beats up.
			if (Input.GetKey(KeyCode.RightArrow)) {
				force.x = power;
			}
			if (Input.GetKey(KeyCode.UpArrow)) {
				force.y = power;
			}
			if (Input.GetKey(KeyCode.DownArrow)) {
				force.y = -power;
			}
		} else {
			force = (Input.acceleration * power);
		}
		if (!isX) {
			force.x = 0f;
		}
		if (!isY) {
			force.y = 0f;
		}
		GetComponent<Rigidbody2D>().AddForce(force);
	}
}
