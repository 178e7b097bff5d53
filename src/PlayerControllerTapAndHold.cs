/*
 * Moves the player toward the first touch at constant speed while it is held. Update reads the
 * touch phase into m_isMoving, and FixedUpdate sets the Rigidbody2D velocity toward the touch's
 * world position on each physics step.
 */
using UnityEngine;

public class PlayerControllerTapAndHold : MonoBehaviour
{
    public float m_maxMoveSpeed = 10.0f;

    private Rigidbody2D m_rigidBody2d;
    private bool m_isMoving = false;

    // Start is called before the first frame update
    void Start()
    {
        m_rigidBody2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touches.Length > 0)
        {
            Touch touch = Input.touches[0];
            switch (touch.phase)
            {
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    // The Began and Canceled phases leave the flag as it was.
                    m_isMoving = true;
                    break;
                case TouchPhase.Ended:
                    m_isMoving = false;
                    break;
                default:
                    break;
            }
        }
    }

    private void FixedUpdate()
    {
        if (m_rigidBody2d == null)
        {
            return;
        }

        if (m_isMoving)
        {
            if (Input.touches.Length > 0)
            {
                Touch touch = Input.touches[0];

                // Move player towards the touch position
                Vector2 direction = (Camera.main.ScreenToWorldPoint(touch.position) - transform.position);
                // Assigning the Vector3 difference to a Vector2 drops z before normalizing, so the
                // camera's depth does not shorten the planar speed.
                direction.Normalize();

                m_rigidBody2d.velocity = direction * m_maxMoveSpeed;
            }
        }
    }
}
