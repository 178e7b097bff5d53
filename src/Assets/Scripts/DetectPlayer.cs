using Pathfinding;
using UnityEngine;

public class DetectPlayer : MonoBehaviour {

    public bool playerNearby;
    public float radius;
    public LayerMask playerLayer;



    // Start is called before the first frame update
    void Start() {
        // Pathfinding stays off until the player first comes into range.
        GetComponent<AIPath>().enabled = false;
    }

    // Update is called once per frame
    void Update() {
        // A hit collider converts to true and a miss (null) to false.
        playerNearby = Physics2D.OverlapCircle(gameObject.transform.position, radius, playerLayer);

        if (playerNearby) {
            GetComponent<AIPath>().enabled = true;
        } else {
            GetComponent<AIPath>().enabled = false;
        }
    }

    /// <summary>
    /// Draws the same radius in the editor so the detection range can be tuned there.
    /// </summary>
    void OnDrawGizmos() {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(gameObject.transform.position, radius);
    }
}
