using UnityEngine;
using MoreMountains.CorgiEngine;

/// <summary>
/// The box sinks while the player stands in its trigger and rises back to its start height once the
/// player leaves.
/// </summary>
public class FallingBox_Controller : MonoBehaviour
{
    [Header("Fall parameters:")]
    // Variables to control fall and rise speeds
    public float FallSpeed;
    public float RiseSpeed;
    /// <summary>
    /// Nothing in this class reads TimeToFall.
    /// </summary>
    public float TimeToFall;

    // Store initial position 
    private Vector2 StartPosition;

    // Control falling
    private bool isFalling;

    private void Start()
    {
        // Store start position
        StartPosition = transform.position;
    }

    private void FixedUpdate()
    {
            // Falling movement
        if (isFalling)
        {
            // Time.deltaTime in FixedUpdate gives the fixed step, so the speed is in units per
            // second.
            transform.Translate(Vector2.down * FallSpeed * Time.deltaTime);
        }
        // Make object rise back to it's start position 
        else
        {
            // Rising stops only once y reaches or passes the start height, so it can overshoot by
            // up to one step.
            if (transform.position.y < StartPosition.y)
            {
                transform.Translate(Vector2.up * RiseSpeed * Time.deltaTime);
            }
        }
    }

    // If the player is over the trigger, enable falling
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            isFalling = true;
        }
    }

    // If player is not over trigger, disable falling 
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            isFalling = false;
        }
    }

}
