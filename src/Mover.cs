/*
 * Moves an object vertically at its own speed times the shared player speed while the player is
 * alive, and stops it and makes its body kinematic once the player has crashed.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{

    public float speed = -3.0f;
    public bool checkDistance;
    public float distanceBetweenOtherObject = 3.0f;

    private Rigidbody2D rb2D;
    private RaycastHit2D hit;

    private void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        if (!PlayerMover.crashed)
        {
            // A default speed of -3 times a player speed of 2 during nitro gives a downward
            // velocity of -6.
            rb2D.velocity = new Vector2(0, speed * PlayerMover.speed);
            if (checkDistance)
            {
                hit = Physics2D.Raycast(rb2D.position, -Vector2.up, distanceBetweenOtherObject);
                if (hit.collider != null)
                {
                    if (hit.collider.tag == "Car")
                    {
                        hit.collider.GetComponent<Mover>().speed = speed;
                    }
                }
            }
        }
        else
        {
            rb2D.isKinematic = true;
            rb2D.velocity = new Vector2(0, 0);
        }
    }
}
