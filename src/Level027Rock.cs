/*
 * Moves a tapped rock onto a free neighbour of the ring cell it rests on. It records whether the
 * rock's name contains that cell's ringColor, and on a match asks the controller for a win check
 * 0.5 s later. Trigger contacts keep colisedRing and each cell's isCollised flag current.
 */
using UnityEngine;

public class Level027Rock : MonoBehaviour
{
    private GameObject colisedRing;
    public bool isTrueColor;

    private Level027Controller controller;

    private void Start()
    {
        controller = FindObjectOfType<Level027Controller>().GetComponent<Level027Controller>();
    }

    void OnTouchDown(Vector2 pos)
    {
        controller.clickAudio.Play();
        // For every neighbour not marked occupied, a tween starts toward its x,y with this rock's
        // z kept, and isTrueColor is set from that cell's colour.
        for (var i = 0; i < colisedRing.GetComponent<Level027Cell>().arrAvailableCells.Length; i++)
        {
            if (!colisedRing.GetComponent<Level027Cell>().arrAvailableCells[i].GetComponent<Level027Cell>().isCollised)
            {
                TweenPosition.Begin(gameObject, 0.3f, new Vector3(colisedRing.GetComponent<Level027Cell>().arrAvailableCells[i].transform.position.x, colisedRing.GetComponent<Level027Cell>().arrAvailableCells[i].transform.position.y, transform.position.z));

            if (gameObject.name.Contains(colisedRing.GetComponent<Level027Cell>().arrAvailableCells[i].GetComponent<Level027Cell>().ringColor))
                {
                    isTrueColor = true;
                    Invoke("checkFinish", 0.5f);
                }
                else
                {
                    isTrueColor = false;
                }
            }
        }
    }
    private void checkFinish()
    {
        controller.checkFinish();
    }
    void OnTouchUp()
    {
        
    }

    void OnTouchDrag(Vector2 pos)
    {
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("Ring"))
        {
            // The last ring entered is where moves start from. Leaving a ring clears its flag but
            // keeps this reference.
            colisedRing = col.gameObject;
            col.gameObject.GetComponent<Level027Cell>().isCollised = true;
            
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.name.Contains("Ring"))
        {
            col.gameObject.GetComponent<Level027Cell>().isCollised = false;
           
        }
    }

    private void Update()
    {
        
    }
}
