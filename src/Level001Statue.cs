using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level001Statue : MonoBehaviour
{
    public GameObject hand;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// The key is matched by object name, so the hand reacts only to an object called exactly "key"
    /// leaving this trigger.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == "key")
        {
            hand.GetComponent<Animator>().SetTrigger("getKey");
           
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
