using System;
using UnityEngine;

/// <summary>
/// A pickup of room 73's grid: touched by a ball, it says so and goes.
/// </summary>
public class AddBall : MonoBehaviour
{
    public event Action<AddBall> OnCollision;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.GetComponent<Level073Ball>() != null)
        {
            if (OnCollision != null)
            {
                OnCollision(this);
            }
            Destroy(gameObject);
        }
    }
}
