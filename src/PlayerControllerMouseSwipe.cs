/*
 * Turns a mouse drag into a timed dash. A left-button press records the cursor's world position,
 * and once the cursor moves past the threshold the Rigidbody2D gets a fixed-speed velocity along
 * the drag. A shared countdown later zeroes that velocity.
 */
using UnityEngine;

// This script can be used to swipe the player in every direction.
public class PlayerControllerMouseSwipe : MonoBehaviour
{
    public float m_moveSpeed = 10.0f;
    public float m_minSwipeDistance = 5.0f;
    public float m_moveTimeSeconds = 1.0f;

    private Vector3 m_lastTouchPosition = Vector3.zero;
    private float m_curMoveTimeCountdown = 0.0f;
    private Rigidbody2D m_rigidBody2d;
    private bool m_touchDown = false;

    // Start is called before the first frame update
    void Start()
    {
        m_rigidBody2d = GetComponent<Rigidbody2D>();
        m_curMoveTimeCountdown = m_moveTimeSeconds;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_rigidBody2d == null)
        {
            return;
        }

        if (m_touchDown)
        {
            Vector3 currentMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // This distance is in world units. The button is not checked again after the press, so
            // the dash fires whenever the cursor travels far enough.
            if (Vector2.Distance(m_lastTouchPosition, currentMousePos) > m_minSwipeDistance)
            {
                // Move character in this direction
                Vector3 direction = currentMousePos - m_lastTouchPosition;

                Vector2 directionVec2 = new Vector2(direction.x, direction.y);
                // Normalizing makes the speed independent of drag length: drags of (3,4) and
                // (30,40) both give m_moveSpeed along (0.6,0.8).
                directionVec2.Normalize();

                m_rigidBody2d.velocity = directionVec2 * m_moveSpeed;

                m_touchDown = false;
                m_curMoveTimeCountdown = m_moveTimeSeconds;
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                m_lastTouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                m_touchDown = true;
            }
        }

        // This runs every frame whatever the input. With m_moveTimeSeconds at 1 a dash lasts about
        // one second, after which the velocity is forced to zero each frame.
        if (m_curMoveTimeCountdown <= 0.0f)
        {
            m_rigidBody2d.velocity = Vector2.zero;
        }
        else
        {
            m_curMoveTimeCountdown -= Time.deltaTime;
        }
    }
}
