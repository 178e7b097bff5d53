using UnityEngine;

public class BoulderController : MonoBehaviour
{
    public float m_minDamageSpeed = 1.0f;

    private Rigidbody2D m_rigidbody2D;

    // Start is called before the first frame update
    void Start()
    {
        m_rigidbody2D = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(m_rigidbody2D.velocity.magnitude < m_minDamageSpeed) // disable the damage area of boulder when boulder is moving too slowly
        {
            // Matched by child name, so renaming "KittyCollider" stops this. Nothing here turns
            // the collider back on once the boulder speeds up again.
            foreach (CircleCollider2D collider2d in GetComponentsInChildren<CircleCollider2D>())
            {
                if (collider2d.name == "KittyCollider")
                {
                    collider2d.enabled = false;
                }
            }
        }
      
    }
}
