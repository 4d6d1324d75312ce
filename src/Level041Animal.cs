/*
 * Tracks whether this piece rests on a slot of its own colour and forwards taps to
 * Level041Controller. isTruePos changes only on trigger contact with objects whose names contain
 * Red, Blue or Yellow, and the controller reads it after each swap.
 */
using UnityEngine;

public class Level041Animal : MonoBehaviour
{
    Level041Controller controller;
    public bool isTruePos;

    // Start is called before the first frame update
    void Start()
    {
        controller = FindObjectOfType<Level041Controller>().GetComponent<Level041Controller>();
    }

    void OnTouchUp()
    {
        controller.clickToSoap(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.name.Contains("Red") || col.gameObject.name.Contains("Blue") || col.gameObject.name.Contains("Yellow"))
        {
            // Substring test: this piece's name must contain the slot's whole name. Entering any
            // other coloured slot sets the flag false. With no exit handler, the last value stays
            // after the piece leaves a slot.
            if (gameObject.name.Contains(col.gameObject.name))
            {
                isTruePos = true;
            }
            else
            {
                isTruePos = false;
            }
        }
    }


    // Update is called once per frame
    void Update()
    {
    }
}
