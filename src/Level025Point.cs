/*
 * Holds a cell's occupied flag and the piece on it, for the Level025 scripts.
 */
using UnityEngine;

public class Level025Point : MonoBehaviour
{
    public bool isCollised;
    public GameObject collisionObj;
    public string collisionObjName;
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
