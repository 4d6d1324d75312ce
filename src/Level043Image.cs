/*
 * Each tile handles its own taps. The first tap selects it with a darker tint, a tap on the same
 * tile deselects it, and a tap on another tile compares the first five characters of the two
 * tiles' first-child names. A match locks both tiles in green and counts a pair; a mismatch plays
 * an error and resets the whole board through the controller.
 */
using UnityEngine;

public class Level043Image : MonoBehaviour
{
    Level043Controller controller;
    GameObject image;

    // Start is called before the first frame update
    void Start()
    {
        controller = FindObjectOfType<Level043Controller>().GetComponent<Level043Controller>();
        // The first child's name carries the key compared on a match.
        image = gameObject.transform.GetChild(0).gameObject;
    }

    void OnTouchDown(Vector2 pos)
    {
        controller.clickAudio.Play();
    }

    void OnTouchUp()
    {
        if(controller.activeImage == null)
        {
            controller.activeImage = gameObject;
            TweenColor.Begin(gameObject, 0.1f, new Color32(191, 180, 40, 255));
        }
        else if (controller.activeImage == gameObject)
        {
            controller.activeImage = null;
            TweenColor.Begin(gameObject, 0.1f, new Color32(255, 231, 0, 255));
        }
        else
        {
            // Both child names need at least five characters for Substring to succeed.
            if (controller.activeImage.GetComponent<Level043Image>().image.name.Substring(0, 5) == GetComponent<Level043Image>().image.name.Substring(0, 5))
            {
                controller.magicAudio.Play();
                controller.activeImage.GetComponent<BoxCollider2D>().enabled = false;
                gameObject.GetComponent<BoxCollider2D>().enabled = false;
                TweenColor.Begin(controller.activeImage, 0.1f, new Color32(95, 255, 0, 255));
                TweenColor.Begin(gameObject, 0.1f, new Color32(95, 255, 0, 255));
                controller.activeImage = null;
                controller.activeCount++;
                // Each match adds one pair, so 8 tiles finish after 4 pairs.
                if(controller.activeCount * 2 == controller.arrImages.Length)
                {
                    // Invoked on this tile, which forwards the call to the controller.
                    Invoke("openDoor", 0.5f);
                }
            }
            else
            {
                controller.errorAudio.Play();
                // The reset recolours and re-enables every tile, including earlier matches, and
                // the selection is then cleared.
                controller.restart();
                controller.activeImage = null;
            }
        }
    }

    void openDoor()
    {
        controller.openDoor();
    }




        // Update is called once per frame
    void Update()
    {
        
    }
}
