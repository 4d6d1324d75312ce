using UnityEngine;

/// <summary>
/// A coin pickup of room 73's grid.
/// </summary>
public class AddCoin : MonoBehaviour
{
}
