using UnityEngine;
using Pathfinding;

/// <summary>
/// Lowers the parent AIPath maxSpeed while inside a "SlowTrap" trigger and restores it on exit.
/// </summary>
public class GetSlowed : MonoBehaviour
{
    float current_speed; // the current speed
    public float slowFactor; // a multiplier for the current_speed [0, 1]
    public GameObject slowEffect; // effect spawned while slowed

    [HideInInspector]
    public bool slowed;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // if in range of a trap
        if (collision.tag == "SlowTrap")
        {
            // get the current speed and then reduce it by the slowfactor
            if (!slowed)
            {
                // The speed is captured only when not already slowed, so overlapping traps do not
                // compound. Example: 4 with factor 0.5 stays 2.
                current_speed = gameObject.GetComponentInParent<AIPath>().maxSpeed;
            }
            
            gameObject.GetComponentInParent<AIPath>().maxSpeed = current_speed * slowFactor;

            slowed = true;

            // spawn slow effect that follows the slowed object
            GameObject effect = Instantiate(slowEffect, GetComponentInParent<Transform>().position + new Vector3(0, -1, 0), slowEffect.transform.rotation);
            // A new effect is spawned on every trap entry.
            effect.GetComponent<Follow>().toFollow = GetComponentInParent<Transform>();
        }
    }
    
    private void OnTriggerExit2D(Collider2D collision)
    {
        // set the speed back to the original speed
        if (collision.tag == "SlowTrap")
        {
            gameObject.GetComponentInParent<AIPath>().maxSpeed = current_speed;
            slowed = false;
        }
    }
}
