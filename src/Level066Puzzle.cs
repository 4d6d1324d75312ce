/*
 * Handles one puzzle piece whose direct children with "col" in their name are its edge sensors.
 * Joined pieces live in the controller's arrParts; touching a joined piece nests the rest of the
 * group under it so they drag as one. On release, checkParts runs on every joined part, or on this
 * piece alone if nothing is joined yet. For each active edge touching its partner edge, it moves
 * one piece so the two edges meet, hides both edge objects, marks both pieces isTruePos and adds
 * both to arrParts. After 0.1 s the group's draw order and depth are reset and the controller
 * tests for completion.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level066Puzzle : MonoBehaviour
{
    public bool isTruePos;
    private Level066Controller controller;
    public List<GameObject> arrColliders = new List<GameObject>();

    private void Start()
    {
        controller = FindObjectOfType<Level066Controller>().GetComponent<Level066Controller>();
        // Only direct children are scanned.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name.Contains("col"))
            {
                arrColliders.Add(transform.GetChild(i).gameObject);
            }
        }
    }

    void OnTouchDown(Vector2 pos)
    {
        // A piece that is not yet joined is dragged alone.
        if (controller.arrParts.Contains(this.gameObject))
        {
            for (int i = 0; i < controller.arrParts.Count; i++)
            {
                // Flattening first ensures this piece is no longer a child of another part when
                // the others are placed under it.
                controller.arrParts[i].transform.parent = controller.gameObject.transform;
            }
            gameObject.transform.parent = controller.gameObject.transform;

            for (int i = 0; i < controller.arrParts.Count; i++)
            {
                if (controller.arrParts[i] != this.gameObject)
                {
                    controller.arrParts[i].transform.parent = gameObject.transform;
                }
                controller.arrParts[i].GetComponent<SpriteRenderer>().sortingOrder = 1;
            }
        }
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;
        controller.clickAudio.Play();
    }

    void setOrderInLayer()
    {
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
        for (int i = 0; i < controller.arrParts.Count; i++)
        {
            controller.arrParts[i].GetComponent<SpriteRenderer>().sortingOrder = 0;
            // Every joined part gets z = -0.2.
            controller.arrParts[i].transform.position = new Vector3(controller.arrParts[i].transform.position.x, controller.arrParts[i].transform.position.y, -0.2f);
        }
        controller.checkFinish();
    }

    void OnTouchUp()
    {
        // Every joined part is checked because any edge of the moved group may now touch a
        // partner.
        if (controller.arrParts.Count > 0)
        {
            for (int i = 0; i < controller.arrParts.Count; i++)
            {
                controller.arrParts[i].GetComponent<Level066Puzzle>().checkParts();
            }
        }
        else
        {
            checkParts();
        }
        Invoke("setOrderInLayer", 0.1f);
    }

    /// <summary>
    /// Makes parent a child of the controller, then puts child under this piece, or, when child is
    /// null, puts this piece under parent; checkParts uses the null form to let an edge object
    /// carry its piece.
    /// </summary>
    public void setParent(GameObject parent, GameObject child)
    {
        parent.transform.parent = controller.gameObject.transform;
        if (child != null)
        {
            child.transform.parent = this.gameObject.transform;
        }
        else
        {
            this.gameObject.transform.parent = parent.transform;
        }
    }

    public void checkParts()
    {
        for (int i = 0; i < arrColliders.Count; i++)
        {
            // An inactive edge has already been used for a join, so it is skipped.
            if (arrColliders[i].activeSelf && arrColliders[i].GetComponent<Level066PuzzleCollider>().isCollised)
            {
                controller.setPuzzleParent();
                // A join is allowed when either piece is already in the group; otherwise only the
                // branch below for the very first join applies, so two loose pieces cannot start a
                // second group (e.g. A and B joined, C dropped against loose D does nothing).
                if (controller.arrParts.Contains(this.gameObject) || controller.arrParts.Contains(arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj.transform.parent.gameObject))
                {

                    controller.clickAudio.Play();
                    isTruePos = true;

                    GameObject sideParent = arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj.transform.parent.gameObject;
                    sideParent.GetComponent<Level066Puzzle>().isTruePos = true;
                    // This piece becomes a child of its edge, so moving the edge moves the piece;
                    // the parents are swapped back further down.
                    arrColliders[i].transform.parent = controller.gameObject.transform;
                    this.gameObject.transform.parent = arrColliders[i].transform;
                    // If the partner is in the group, this piece moves onto it; otherwise the
                    // partner moves to this piece so the group stays put.
                    if (controller.arrParts.Contains(arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj.transform.parent.gameObject))
                    {
                        arrColliders[i].transform.position = arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj.transform.position;
                    }
                    else
                    {
                        // The partner is nested under its own edge, the edge is moved onto this
                        // piece's edge, and the hierarchy is then restored.
                        sideParent.GetComponent<Level066Puzzle>().setParent(arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj, null);
                        arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj.transform.position = arrColliders[i].transform.position;
                        sideParent.GetComponent<Level066Puzzle>().setParent(sideParent, arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj);
                    }

                    this.gameObject.transform.parent = controller.gameObject.transform;
                    arrColliders[i].transform.parent = this.gameObject.transform;
                    // Hiding both edges keeps this pair from joining again.
                    arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj.SetActive(false);

                    controller.magicAudio2.Play();
                    arrColliders[i].SetActive(false);
                    // The guards keep arrParts free of duplicates.
                    if (!controller.arrParts.Contains(this.gameObject))
                    {
                        controller.arrParts.Add(this.gameObject);
                    }
                    if (!controller.arrParts.Contains(arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj.transform.parent.gameObject))
                    {
                        controller.arrParts.Add(arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj.transform.parent.gameObject);
                    }
                }
                else if (controller.arrParts.Count == 0)
                {
                    controller.clickAudio.Play();
                    isTruePos = true;
                    arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj.transform.parent.gameObject.GetComponent<Level066Puzzle>().isTruePos = true;
                    arrColliders[i].transform.parent = controller.gameObject.transform;
                    this.gameObject.transform.parent = arrColliders[i].transform;
                    arrColliders[i].transform.position = arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj.transform.position;
                    this.gameObject.transform.parent = controller.gameObject.transform;
                    arrColliders[i].transform.parent = this.gameObject.transform;
                    arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj.SetActive(false);
                    arrColliders[i].SetActive(false);
                    controller.magicAudio2.Play();
                    if (!controller.arrParts.Contains(this.gameObject))
                    {
                        controller.arrParts.Add(this.gameObject);
                    }
                    if (!controller.arrParts.Contains(arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj.transform.parent.gameObject))
                    {
                        controller.arrParts.Add(arrColliders[i].GetComponent<Level066PuzzleCollider>().collisedObj.transform.parent.gameObject);
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
