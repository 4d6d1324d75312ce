/*
 * Lamp that the player drags and drops. It is held kinematic while touched and falls under physics
 * once released. If it hits the object named bottom after falling more than 2 units from where it
 * was let go, it disappears and starts Level004Controller's burning sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level004Lamp : MonoBehaviour
{
    public bool isCollised;
    Vector3 touchUpPos;
    // Start is called before the first frame update
    void Start()
    {
        // Until the first release, distance is measured from the spawn position.
        touchUpPos = transform.position;
    }

    void OnTouchDown(Vector2 pos)
    {
        gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
    }

    void OnTouchUp()
    {
        gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        touchUpPos = transform.position;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.name == "bottom")
        {
            isCollised = true;
            // Straight-line distance from the release point. For example, released at y 3 and
            // landing at y -0.5 gives 3.5, which triggers. A 1.5 drop only registers contact.
            if(Vector2.Distance(touchUpPos, transform.position) > 2)
            {
                gameObject.SetActive(false);
                // Requires an object named Items that carries the Level004Controller.
                GameObject.Find("Items").gameObject.GetComponent<Level004Controller>().lampToBottom();
            }
        }
    }

    void OnCollisionExit2D( Collision2D coll)
    {
        if (coll.gameObject.name == "bottom")
        {
            isCollised = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
