/*
 * Fires the configured trigger on the assigned Animator whenever setTrigger is called.
 */
using UnityEngine;

public class AnimatorSetTrigger : MonoBehaviour {

	public Animator animator;
	public string trigger;

	public void setTrigger () {
		animator.SetTrigger(trigger);
	}
}
