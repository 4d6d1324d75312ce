/*
 * While rotate is set, turns the object by eulerAngles on each physics step, so the speed follows
 * the fixed timestep.
 */
using UnityEngine;

public class TweenContinuousRotation : MonoBehaviour {

	public bool rotate;
	public Vector3 eulerAngles;


	void FixedUpdate () {
		if (rotate) {
			transform.Rotate (eulerAngles);
		}
	}

	public void play () {
		rotate = true;
	}

	public void stop () {
		rotate = false;
	}
}
