using UnityEngine;

/// <summary>
/// The item bar on the object named "Inventory": its slots and the selected (active) item.
/// </summary>
public class Inventory : MonoBehaviour
{
    public InventorySlot[] getEntity;
    private GameObject activeEntity;

    public void add(GameObject entity)
    {
        for (int i = 0; i < getEntity.Length; i++)
        {
            if (getEntity[i].get() == null)
            {
                getEntity[i].put(entity);
                activeEntity = entity;
                return;
            }
        }
    }

    public InventorySlot getSlot(GameObject entity)
    {
        for (int i = 0; i < getEntity.Length; i++)
        {
            if (entity != null && getEntity[i].get() == entity)
            {
                return getEntity[i];
            }
        }
        return null;
    }

    public void setActiveEntity(GameObject entity)
    {
        activeEntity = entity;
    }

    /// <summary>
    /// The selected item while it is still in a slot, else null.
    /// </summary>
    public GameObject getActiveEntity()
    {
        return getSlot(activeEntity) != null ? activeEntity : null;
    }

    public void removeActiveEntity()
    {
        if (getActiveEntity() != null)
        {
            activeEntity.GetComponent<Entity>().remove();
        }
        activeEntity = null;
    }
}
