/*
 * Toggles a lamp with a downward pull on the rope and dims or brightens the night overlay to
 * match. The isDragged latch allows one toggle per touch, and release tweens the rope back to the
 * position Start recorded.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Level002Rope : MonoBehaviour
{
    Vector3 startPos;
    float touchDownY;
    public GameObject lamp;
    public GameObject night;
    public bool isDragged;
    public bool isLampFire;

    Level002Controller controller;

    // Start is called before the first frame update
    void Start()
    {
        startPos = gameObject.transform.position;
        TweenColor.Begin(lamp, 0, new Color32(61, 61, 61, 255));
        controller = FindObjectOfType<Level002Controller>().GetComponent<Level002Controller>();
    }
    
    void OnTouchDown(Vector2 pos)
    {
       touchDownY = pos.y;
    }

    void OnTouchDrag(Vector2 pos)
    {
        if(isDragged) { return; }
        // The pull counts once the touch has moved down by at least 4 from its start. For example,
        // a touch down at y 300 fires when the drag reaches 296.
        if (touchDownY - pos.y >= 4)
        {
            isDragged = true;
            if(isLampFire)
            {
                TweenColor.Begin(lamp, 0f, new Color32(61, 61, 61, 255));
                // The overlay alpha goes up by 0.1 when the lamp goes out and down by 0.1 when it
                // lights, so each pair of toggles cancels out.
                night.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, night.GetComponent<SpriteRenderer>().color.a + 0.1f);
                
            }
            else
            {
                TweenColor.Begin(lamp, 0.1f, new Color(1, 1, 1, 1));
                night.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, night.GetComponent<SpriteRenderer>().color.a - 0.1f);
               
            }

            gameObject.GetComponent<AudioSource>().Play();
            isLampFire = !isLampFire;
            // Called on every toggle, whether the lamp was lit or put out.
            controller.showKey();
        }
    }

    void OnTouchUp()
    {
        TweenPosition.Begin(gameObject, 0.2f, startPos);
        isDragged = false;
    }
    

    // Update is called once per frame
    void Update()
    {
        
    }
}
