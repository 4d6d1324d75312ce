/*
 * On touch release while active, asks ExtraManager.hitThroughObject for an object at the touch
 * position. If one is found, it sends OnTouchListener to this object and OnItemTouch to that
 * object.
 */
using UnityEngine;

public class InteractionItem : MonoBehaviour {

	public bool isActive = true;

	void OnTouchUp (Vector2 pos) {
		if (isActive) {
			GameObject interactiveObject = ExtraManager.Instance.hitThroughObject(pos, this.gameObject);
			if (interactiveObject) {
				gameObject.SendMessage("OnTouchListener",gameObject ,SendMessageOptions.DontRequireReceiver);
				interactiveObject.SendMessage("OnItemTouch",gameObject ,SendMessageOptions.DontRequireReceiver); 
			}
		}
	}
}
