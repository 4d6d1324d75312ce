using UnityEngine;

/// <summary>
/// One of room 73's balls: shot by the player, it stops on the floor and tells the player.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class Level073Ball : MonoBehaviour
{
    public Player player;
    public bool isMoving;

    public void shoot(Vector2 velocity)
    {
        isMoving = true;
        GetComponent<Rigidbody2D>().velocity = velocity;
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (isMoving && coll.gameObject.CompareTag(Level073Constants.FLOOR_TAG))
        {
            isMoving = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            player.ballReturned(this);
        }
    }
}
