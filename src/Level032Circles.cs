/*
 * Lets a touched circle be moved to another cell through a shared pointer object. On touch, the
 * controller's shupalca is shown on the circle, rotated by the angle of the point it sits on.
 * While the touch is held, Update moves controller.collider to the pointer. On release,
 * Level032Collider reports which shupalca object the pointer rests on, and the circle tweens to
 * that object's cell if the cell is free.
 */
using UnityEngine;

public class Level032Circles : MonoBehaviour
{
    public bool isCollised;
    public bool isTouchDown;
    private Level032Controller controller;
    public GameObject collisedPoint;

    void Start()
    {
        controller = FindObjectOfType<Level032Controller>().GetComponent<Level032Controller>();
    }

    void OnTouchDown(Vector2 pos)
    {
        isTouchDown = true;

        controller.shupalca.transform.position = transform.position;
        // Parented to this circle, the shupalca moves with it.
        controller.shupalca.transform.parent = this.gameObject.transform;
        controller.shupalca.transform.rotation = Quaternion.Euler(new Vector3(0, 0, collisedPoint.GetComponent<Level032Point>().angle));
        controller.shupalca.SetActive(true);

    }

    void OnTouchUp()
    {
        isTouchDown = false;
        // A release within 1 unit (x,y) of the circle does nothing. Farther away, a move needs a
        // shupalca under the pointer whose cell is free.
        if (Vector2.Distance(transform.position, controller.collider.transform.position) > 1f)
        {
            if (controller.collider.GetComponent<Level032Collider>().collisedShupalca != null)
            {
                if (!controller.collider.GetComponent<Level032Collider>().collisedShupalca.GetComponent<Level032Shupalca>().cell.GetComponent<Level032Point>().isCollised)
                {
                    // The target takes the cell's local x,y and keeps this circle's z.
                    TweenPosition.Begin(gameObject, 0.3f, new Vector3(controller.collider.GetComponent<Level032Collider>().collisedShupalca.GetComponent<Level032Shupalca>().cell.transform.localPosition.x, controller.collider.GetComponent<Level032Collider>().collisedShupalca.GetComponent<Level032Shupalca>().cell.transform.localPosition.y, transform.position.z));
                    Invoke("checkFinish", 0.5f);
                    controller.swipeAudio.Play();
                }
            }
        }
        // On every release, moved or not, the pointer is parked at (5,5,0) and the shupalca
        // hidden.
        controller.collider.transform.position = new Vector3(5f, 5f, 0f);
        controller.shupalca.SetActive(false);
    }

    private void checkFinish()
    {
        controller.checkFinish();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "name_obj")
        {
            
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == "name_obj")
        {
            
        }
    }

    private void Update()
    {
        if (isTouchDown)
        {
            // While held, the pointer follows Input.mousePosition mapped into world space each
            // frame.
            controller.collider.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }
}
