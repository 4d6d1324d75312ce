using UnityEngine;

/// <summary>
/// A pickable item. A click puts it into the first free slot while pick-up is on; pressed in its
/// slot, it becomes the active item.
/// </summary>
public class Entity : MonoBehaviour
{
    public bool isPickUp = true;
    private Transform roomParent;

    private Inventory inventory()
    {
        return GameObject.Find("Inventory").GetComponent<Inventory>();
    }

    void OnTouchDown(Vector2 pos)
    {
        if (inventory().getSlot(gameObject) != null)
        {
            inventory().setActiveEntity(gameObject);
        }
    }

    void OnClick()
    {
        if (isPickUp && inventory().getSlot(gameObject) == null)
        {
            roomParent = transform.parent;
            inventory().add(gameObject);
        }
    }

    public void remove()
    {
        InventorySlot slot = inventory().getSlot(gameObject);
        if (slot != null)
        {
            slot.remove();
        }
    }

    /// <summary>
    /// Puts the item back into the room at that world position.
    /// </summary>
    public void putTooPosition(Vector3 position)
    {
        transform.parent = roomParent;
        transform.position = position;
    }

    public void clickToPickUpTurnOn()
    {
        isPickUp = true;
    }
}
