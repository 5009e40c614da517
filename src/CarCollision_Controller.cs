/*
 * When a collider tagged Player enters this trigger, kills the first player registered with the
 * level manager.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;

public class CarCollision_Controller : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            LevelManager.Instance.KillPlayer(LevelManager.Instance.Players[0]);
        }
    }
}
