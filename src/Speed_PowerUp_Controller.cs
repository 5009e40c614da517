using UnityEngine;
using MoreMountains.CorgiEngine;

/// <summary>
/// A pickup that fires once, when the player comes within DistanceToPickup, and then destroys
/// itself.
/// </summary>
public class Speed_PowerUp_Controller : MonoBehaviour
{
    [Header("Pick-up variables:")]
    public float DistanceToPickup;
    // Character speed gained beneath the powers effect
    public float SPPlayerSpeed;
    // Speed duration in seconds 
    public float Duration;

    // Store the player gameobject for reference 
    private GameObject PlayerCharacter;

    private void Start()
    {
        // Set character 
        PlayerCharacter = GameObject.FindGameObjectWithTag("Player");
    }

    private void FixedUpdate()
    {
        // Pickup when the player is within range 
        Pickup();
    }

    // Function to check player's distance to pickup
    private void Pickup()
    {
        // The distance test is inclusive, and it is 2D, so z is ignored.
        if (Vector2.Distance(PlayerCharacter.transform.position, transform.position) <= DistanceToPickup)
        {
            // Apply a speed powerup onto the player 
            ApplyPowerup();
            Destroy(gameObject);
        }
    }

    // Function to apply speed powerup
    private void ApplyPowerup()
    {
        // Apply speedup for the duration of the pickup and increased speed to character
        // First grab the player, then grab their power up script component
        PlayerCharacter.GetComponent<PowerUp_Controller>().ApplySpeedPowerup(Duration, SPPlayerSpeed);
    }
}
