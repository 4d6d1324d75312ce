/*
 * Turns left-to-right swipes on a katana into a tilt and a count. On the fourth such swipe it
 * starts the katana's animation, makes it pickable and hides pol. shake separately drops and tilts
 * it, with a sound near the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level007Katana : MonoBehaviour
{
    public GameObject pol;

    private Vector2 touchDownPos;
    private Vector2 touchDragPos;

    private int dragCount;
    public AudioSource swipeAudio;
   

    // Start is called before the first frame update
    void Start()
    {
        
    }
    void OnTouchDown(Vector2 pos)
    {
        touchDownPos = pos;
        touchDragPos = pos;
    }
    void OnTouchDrag(Vector2 pos)
    {
        touchDragPos = pos;
    }

    void OnTouchUp()
    {
        // A negative difference means the finger ended right of where it started. A release with
        // no drag goes to the other branch, since touchDragPos still equals touchDownPos.
        if(touchDownPos.x - touchDragPos.x < 0)
        {
            TweenRotation.Begin(gameObject, 0.2f, Quaternion.Euler(new Vector3(0, 0, 5)));

            dragCount++;  
            

        }
        else
        {
            TweenRotation.Begin(gameObject, 0.2f, Quaternion.Euler(new Vector3(0, 0, 25)));
        }
        swipeAudio.Play();
        // The counter is never reset and the test is for exactly 4, so the swipes need not be
        // consecutive and only the fourth schedules the drop.
        if(dragCount == 4)
        {
            Invoke("katanaToBottom", 0.2f);
        }
    }
    void katanaToBottom()
    {
        gameObject.GetComponent<Animator>().enabled = true;
        gameObject.GetComponent<Entity>().clickToPickUpTurnOn();
        pol.SetActive(false);
    }

    public void shake()
    {
        TweenPosition.Begin(gameObject, 1f, new Vector3(gameObject.transform.position.x, -1.2f, gameObject.transform.position.z));
        TweenRotation.Begin(gameObject, 1f, Quaternion.Euler(new Vector3(0, 0, 15)));
        Invoke("playAudio", 0.9f);
    }
    void playAudio()
    {
        gameObject.GetComponent<AudioSource>().Play();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
