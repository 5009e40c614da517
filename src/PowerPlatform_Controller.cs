using UnityEngine;
using MoreMountains.CorgiEngine;

/// <summary>
/// Runs the elevator only while an object with PoweringObjectTag is in this trigger.
/// </summary>
public class PowerPlatform_Controller : MonoBehaviour
{
    [Header("Power settings:")]
    public bool IsPowered;
    public string PoweringObjectTag;
    [Header("Requirements:")]
    public MovingPlatform ElevatorToPower;

    private void Start()
    {
        // Turn off power on start 
        ElevatorToPower.MovementSpeed =  0;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Power the platform if the landing pad is touched by a pawn 
        if (collision.tag == PoweringObjectTag)
        {
            IsPowered = true; 
            // Speed 1 is the fixed powered speed; any speed set in the Inspector is replaced.
            ElevatorToPower.MovementSpeed = 1;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Power down platform if pawn is off 
        if (collision.tag == PoweringObjectTag)
        {
            // With two powering objects, one leaving turns the power off even if the other is
            // still inside.
            IsPowered = false;
            ElevatorToPower.MovementSpeed = 0;
        }
    }
}
