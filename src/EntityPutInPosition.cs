/*
 * Takes the inventory's active entity, calls remove and putTooPosition with the configured
 * position on its Entity, and then activates it; execute just forwards to this.
 */
using UnityEngine;

public class EntityPutInPosition : MonoBehaviour {

	private GameObject entity;
	public Vector3 position;

	public void removeFromInventoryInPossition () {
		entity = GameObject.Find ("Inventory").GetComponent<Inventory>().getActiveEntity();
		entity.GetComponent<Entity>().remove();
		entity.GetComponent<Entity>().putTooPosition(position);
		entity.SetActive (true);
	}

	public void execute () {
		removeFromInventoryInPossition();
	}
}
