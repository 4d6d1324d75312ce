/*
 * Rake that springs back to its start position when released and uncovers a key after it has been
 * dragged out of the ash pile enough times. Each exit from the ash trigger plays a sound and grows
 * the pile by 0.1 on x and y.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level004Grabli : MonoBehaviour
{
    public GameObject key;

    int draggedCount;
    Vector3 startPos;
    // Start is called before the first frame update
    void Start()
    {
        startPos = gameObject.transform.position;
    }

    void OnTouchDown(Vector2 pos)
    {
        // A zero-length tween to the current position holds the rake where it is when the touch
        // begins.
        TweenPosition.Begin(gameObject, 0, gameObject.transform.position);
    }

    void OnTouchUp()
    {
        TweenPosition.Begin(gameObject, 0.3f, startPos);
    }

    void OnTriggerEnter2D(Collider2D col)
    {

    }

    void OnTriggerExit2D(Collider2D col)
    {
        if(col.gameObject.name == "pepel")
        {
            
            // The check runs before the increment, so the key appears on the third exit: counts 0
            // and 1 do nothing, and 2 reveals it. Disabling the ash collider then stops further
            // counting.
            if(draggedCount == 2)
            {
                key.SetActive(true);
                col.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
            
            gameObject.GetComponent<AudioSource>().Play();
            TweenScale.Begin(col.gameObject, 0.5f, new Vector3(col.gameObject.transform.lossyScale.x + 0.1f,
                col.gameObject.transform.lossyScale.y + 0.1f,
                col.gameObject.transform.lossyScale.z) );

            draggedCount++;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
