/*
 * Lets the player drag a multi-hex figure onto free board cells. Start caches the children and
 * takes the one whose name contains main as the anchor. On release, after 0.15 seconds, setPos
 * requires every child's Level042Hex to report a free cell. If all do, those cells are marked busy
 * and remembered, and the figure snaps so that its pivot lands on the main child's cell. Otherwise
 * it shrinks to 0.6 and returns to startPos. Picking a figure up frees the cells it held, and
 * toStartPos then asks the controller to check the finish.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level042Figures : MonoBehaviour
{
    List<GameObject> arrChildHex = new List<GameObject>();
    List<GameObject> arrEmptyHexagons = new List<GameObject>();

    Vector3 startPos;

    GameObject mainHexCollider;

    Level042Controller controller;

    // Start is called before the first frame update
    void Start()
    {
        controller = FindObjectOfType<Level042Controller>().GetComponent<Level042Controller>();
        startPos = gameObject.transform.localPosition;
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            arrChildHex.Add(gameObject.transform.GetChild(i).gameObject);
            if (gameObject.transform.GetChild(i).gameObject.name.Contains("main"))
            {
                mainHexCollider = gameObject.transform.GetChild(i).gameObject;
            }
        }
    }

    void OnTouchDown(Vector2 pos)
    {
        controller.clickAudio.Play();
        // Restarts the position tween with zero duration at the current spot, so an earlier snap
        // or return does not keep moving the figure during the drag.
        TweenPosition.Begin(gameObject, 0, gameObject.transform.localPosition);
        // Restores full size, since a figure sent back to its start is shrunk to 0.6.
        TweenScale.Begin(gameObject, 0.1f, Vector3.one);
        // Raises the figure and its non-main children so they draw above the others while dragged.
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;
        for (int i = 0; i < arrEmptyHexagons.Count; i++)
        {
            // Frees the cells taken at the last placement, then empties the list, so a held figure
            // owns no cells.
            arrEmptyHexagons[i].GetComponent<Level042Cell>().isBusy = false;
        }
        for (int i = 0; i < arrChildHex.Count; i++) 
        {
            if(!arrChildHex[i].name.Contains("main"))
            {
                arrChildHex[i].GetComponent<SpriteRenderer>().sortingOrder = 1;
            }
        }
        arrEmptyHexagons.Clear();
    }

    void OnTouchUp()
    {
        controller.screenCollider.SetActive(true);
        controller.clickAudio.Play();
        for (int i = 0; i < arrChildHex.Count; i++)
        {
            // Enables the child colliders on release so Level042Hex triggers can record the cells
            // beneath. The 0.15 second delay before setPos gives those triggers time to fire.
            arrChildHex[i].GetComponent<CircleCollider2D>().enabled = true;
        }
        Invoke("setPos", 0.15f);
    }

    void setPos()
    {
        int count = 0;
        for(int i = 0; i < arrChildHex.Count; i++)
        {
            if (arrChildHex[i].GetComponent<Level042Hex>().isCollised)
            {
                count++;
            }
        }

        // All or nothing: a three-hex figure with only two children over free cells goes back to
        // its start.
        if (arrChildHex.Count == count)
        {
            for (int i = 0; i < arrChildHex.Count; i++)
            {
                arrChildHex[i].GetComponent<Level042Hex>().collisedObj.GetComponent<Level042Cell>().isBusy = true;
                arrEmptyHexagons.Add(arrChildHex[i].GetComponent<Level042Hex>().collisedObj);
            }

            // Moves the pivot onto the main child's cell and keeps the figure's own z.
            TweenPosition.Begin(gameObject, 0.1f, new Vector3(mainHexCollider.GetComponent<Level042Hex>().collisedObj.transform.position.x,
                                                          mainHexCollider.GetComponent<Level042Hex>().collisedObj.transform.position.y,
                                                          gameObject.transform.position.z));
        }
        else
        {
            for (int i = 0; i < arrChildHex.Count; i++)
            {
                // Cells touched by a failed placement are released. The null check covers children
                // that touch no cell.
                if(arrChildHex[i].GetComponent<Level042Hex>().collisedObj != null)
                arrChildHex[i].GetComponent<Level042Hex>().collisedObj.GetComponent<Level042Cell>().isBusy = false;
            }
            TweenScale.Begin(gameObject, 0.1f, new Vector3(0.6f, 0.6f, 1));
            TweenPosition.Begin(gameObject, 0.1f, startPos);
        }

        // Runs after the 0.1 second snap or return tween.
        Invoke("toStartPos", 0.1f);


        
    }

    void toStartPos()
    {
        controller.checkFinish();
        // Restores the normal draw order after the drop.
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
        for (int i = 0; i < arrChildHex.Count; i++)
        {
            if (!arrChildHex[i].name.Contains("main"))
            {
                arrChildHex[i].GetComponent<SpriteRenderer>().sortingOrder = 0;
            }
        }
    }
    

        // Update is called once per frame
        void Update()
    {
        
    }
}
