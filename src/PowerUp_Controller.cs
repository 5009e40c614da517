using MoreMountains.CorgiEngine;
using UnityEngine;

/// <summary>
/// Sits on the player. It changes the horizontal speed for a limited time, then sets it to a fixed
/// base.
/// </summary>
public class PowerUp_Controller : MonoBehaviour
{
    // Power ups are applied on the player  

    // Flag for an active speed power up
    private bool HasSpeedPowerup;
    // Total duration in seconds for reversion to starting speed 
    private float TargetDurationOnSpeedPowerup;
    // Time elapsed on the power up before reverting to the original speed
    private float DurationLeftOnSpeedPowerup;
    // Player movement script
    private CharacterHorizontalMovement PlayerHM;


    private void Start()
    {
        // Get player Horizontal movement script on start 
        PlayerHM = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterHorizontalMovement>();
    }

    private void FixedUpdate()
    {
        // Run the power up timer
        PowerUpTimer();
    }

    // Function to timeout powerups
    private void PowerUpTimer()
    {
        if (HasSpeedPowerup)
        {
            // Counts time elapsed up to the target; with Duration 5 the speed is reset after about
            // 5 s of physics time.
            if (DurationLeftOnSpeedPowerup < TargetDurationOnSpeedPowerup)
            {
                // Increase time elapsed tracker
                DurationLeftOnSpeedPowerup += Time.deltaTime;
            }
            else
            {
                // Power up duration expired, reset player movementspeed to normal
                RemoveSpeedPowerUp();
            }
        }
    }

    // Function to apply speed power up
    public void ApplySpeedPowerup(float Duration, float NewSpeed)
    {
        // Change powerup bool to true
        HasSpeedPowerup = true;
        // Apply timings extracted from game object with script attached
        TargetDurationOnSpeedPowerup = Duration;
        // Set duration left to 0 incase the speedup is picked up again 
        DurationLeftOnSpeedPowerup = 0f;
        // Apply power up effect
        PlayerHM.MovementSpeed = NewSpeed;
    }

    // Function to remove the speed power
    private void RemoveSpeedPowerUp()
    {
        // Disable bool for speed power up
        HasSpeedPowerup = false;
        // Reset duration left 
        DurationLeftOnSpeedPowerup = 0f;
        // Revert movement speed to base
        PlayerHM.MovementSpeed = 6f;
    }

}
