using UnityEngine;

/// <summary>
/// One slot of the item bar: the item it holds, or null.
/// </summary>
public class InventorySlot : MonoBehaviour
{
    private GameObject entity;

    public GameObject get()
    {
        return entity;
    }

    public void put(GameObject go)
    {
        entity = go;
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Empties the slot; the item it held is hidden.
    /// </summary>
    public void remove()
    {
        if (entity != null)
        {
            entity.SetActive(false);
            entity = null;
        }
    }
}
