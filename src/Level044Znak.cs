/*
 * Drives one face-down tile. tipe picks which znak child is its face, and tiles with equal tipe
 * form a pair. Tapping a closed tile flips it by shrinking its width, swapping the empty child for
 * the face and growing back, then reports it to the Level044Controller on the object named
 * Madjong. Tapping an open tile flips it closed. The controller's openCount counts tiles opened
 * since the last reset, and when it reaches two the tile turns on screenCollider.
 */
using UnityEngine;

public class Level044Znak : MonoBehaviour
{
    public int tipe = 1;

    public GameObject empty;

    public GameObject znak3;
    public GameObject znak5;
    public GameObject znak4;
    public GameObject znak7;
    public GameObject znak2;
    public GameObject znak1;
    public GameObject znak6;
    public GameObject znak8;

    private GameObject currentObject;
    private GameObject madjong;


    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named Madjong that carries Level044Controller.
        madjong = GameObject.Find("Madjong");
        // Values 1 to 7 each select one face child.
        if (tipe == 1) 
        {
            currentObject = znak3; 
        }
        if(tipe == 2)
        {
            currentObject = znak5;
        }
        if(tipe == 3)
        {
            currentObject = znak4;
        }
        if(tipe == 4)
        {
            currentObject = znak7;
        }
        if(tipe == 5)
        {
            currentObject = znak2;
        }
        if(tipe == 6)
        {
            currentObject = znak1;
        }
        if(tipe == 7)
        {
            currentObject = znak6;
        }
    }

    void OnTouchUp()
    {
        gameObject.GetComponent<AudioSource>().Play();
        // Closing the stored first pick also clears it, so the next tile opened starts a new pair.
        if (currentObject.activeSelf && madjong.GetComponent<Level044Controller>().firstObj == gameObject)
        {
            hideChip();
            madjong.GetComponent<Level044Controller>().firstObj = null;
        }
        else if (currentObject.activeSelf && madjong.GetComponent<Level044Controller>().firstObj != gameObject)
        {
            hideChip();
        }
        else
        {
            openChip();
            madjong.GetComponent<Level044Controller>().openCount++;
            // With two tiles open, screenCollider comes on until the controller hides it after
            // comparing them.
            if(madjong.GetComponent<Level044Controller>().openCount == 2)
            {
                madjong.GetComponent<Level044Controller>().screenCollider.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void openChip()
    {
        // Narrowing x to 0.1 and widening back looks like a card turning. The face swaps at the
        // narrowest point, in openChip2.
        TweenScale.Begin(gameObject, 0.2f, new Vector3(0.1f, 1, 1));
        Invoke("openChip2", 0.2f);
    }

    void openChip2()
    {
        empty.SetActive(false);
        currentObject.SetActive(true);
        TweenScale.Begin(gameObject, 0.2f, new Vector3(1, 1, 1));
        // The tile reports to the controller only after it has grown back to full size.
        Invoke("verification", 0.2f);
    }

    public void hideChips()
    {
        // Closing starts 0.1 seconds later.
        Invoke("hideChip", 0.1f);
    }

    void hideChip()
    {
        TweenScale.Begin(gameObject, 0.2f, new Vector3(0.1f, 1, 1));
        Invoke("hideChip2", 0.2f);
    }
    void hideChip2()
    {
        empty.SetActive(true);
        currentObject.SetActive(false);
        TweenScale.Begin(gameObject, 0.2f, new Vector3(1, 1, 1));
        // Any close resets the controller's open-tile count to zero.
        madjong.GetComponent<Level044Controller>().openCount = 0;
    }

    void verification()
    {
        madjong.GetComponent<Level044Controller>().setObject(gameObject);
    }

    public void removeObj()
    {
        TweenColor.Begin(currentObject, 0.5f, new Color(1, 1, 1, 0));
        // Fades the face over 0.5 seconds, then deactivates the whole tile.
        Invoke("SetActiveFalse", 0.5f);
    }

    void SetActiveFalse()
    {
        gameObject.SetActive(false);
    }
}
