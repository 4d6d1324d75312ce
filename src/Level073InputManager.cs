/*
 * Turns left mouse button input into static swipe events in world coordinates. A press records the
 * start point and hides the hint hand. While the button is held and on release, subscribers get
 * the vector from the current point back to the start, which points opposite to the drag.
 */
using System;

using UnityEngine;

public class Level073InputManager : MonoBehaviour
{
    public static event Action<Vector3> OnSwipeStarted;
    public static event Action<Vector3> OnSwipe;
    public static event Action<Vector3> OnSwipeEnded;

    [SerializeField]
    private GameObject hand;

    private Vector3 startPosition;

    private void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            if (hand.activeSelf)
            {
                hand.SetActive(false);
            }
            startPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            OnSwipeStarted?.Invoke(startPosition);
        }
        else if (Input.GetMouseButton(0))
        {
            var currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var direction = startPosition - currentPosition;
            OnSwipe?.Invoke(direction);
        }
        else if (Input.GetMouseButtonUp(0))
        {

            // GetMouseButton is false on the release frame, so this branch is reached then.
            var currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var direction = startPosition - currentPosition;
            OnSwipeEnded?.Invoke(direction);

        }
    }
}
