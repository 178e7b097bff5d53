using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetStunned : MonoBehaviour
{
    public float stunTime; // time in seconds the gets stunned
    public GameObject stunnedEffect; // placeholder for effect

    [HideInInspector]
    bool stunned;

    public bool frozen;



    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Stops movement for the given seconds, then restores the speed read at the start. frozen
    /// blocks a new stun during this time.
    /// </summary>
    IEnumerator GetStunnedForSeconds(float seconds)
    {
        float currentSpeed = gameObject.GetComponentInParent<Pathfinding.AIPath>().maxSpeed;
        gameObject.GetComponentInParent<Pathfinding.AIPath>().maxSpeed = 0;
        frozen = true;
        // WaitForSeconds uses scaled time, so the stun pauses while timeScale is 0.
        yield return new WaitForSeconds(seconds);

        gameObject.GetComponentInParent<Pathfinding.AIPath>().maxSpeed = currentSpeed;
        
        frozen = false;
        yield return null;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // stunned clears on trap exit and frozen clears when the timer ends. A new stun needs
        // both, so staying inside the trap never re-stuns.
        if (collision.tag == "StunTrap" && !stunned && !frozen) // if trap is "StunTrap" and the enemy is not stunned or still frozen
        {
            // spawn effect
            Instantiate(stunnedEffect, gameObject.GetComponentInParent<Transform>().position, stunnedEffect.transform.rotation);
            StartCoroutine(GetStunnedForSeconds(stunTime));
            stunned = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "StunTrap")
        {
            stunned = false;
        }
    }

}
