/*
 * Turns a touch swipe that starts on the player into a timed dash. A touch that begins within one
 * world unit of the object named "Player" is tracked by its finger id. Once that finger moves past
 * the threshold from where it began, the Rigidbody2D gets a fixed-speed velocity along the swipe.
 * A countdown then zeroes the velocity.
 */
using UnityEngine;

// This script can be used to swipe the player in every direction.
public class PlayerControllerSwipe : MonoBehaviour
{
    public float m_moveSpeed = 10.0f;
    public float m_minSwipeDistance = 5.0f;
    public float m_moveTimeSeconds = 1.0f;

    private Vector2 m_lastTouchPosition = Vector2.zero;
    private float m_curMoveTimeCountdown = 0.0f;
    private Rigidbody2D m_rigidBody2d;
    /// <summary>
    /// Holds a copy of the touch at its Began phase, so its stored position stays at the start
    /// point. A fingerId of -1 means no touch is tracked.
    /// </summary>
    private Touch m_lastTouch;
    private Transform m_playerTransform;

    // Start is called before the first frame update
    void Start()
    {
        m_rigidBody2d = GetComponent<Rigidbody2D>();
        GameObject playerObject = GameObject.Find("Player");
        if (playerObject != null)
        {
            m_playerTransform = playerObject.transform;
        }
        m_curMoveTimeCountdown = m_moveTimeSeconds;
        m_lastTouch.fingerId = -1;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_rigidBody2d == null || m_playerTransform == null)
        {
            return;
        }

        foreach (Touch touch in Input.touches)
        {
            if (m_lastTouch.fingerId == -1)
            {
                // Check if the last touch is on the player
                if (touch.phase == TouchPhase.Began)
                {
                    Vector3 touchPos = Camera.main.ScreenToWorldPoint(touch.position);
                    // Both positions convert to Vector2, so the z offset from ScreenToWorldPoint
                    // does not count toward the one-unit radius.
                    if (Vector2.Distance(touchPos, m_playerTransform.position) < 1.0f)
                    {
                        m_lastTouchPosition = touch.position;
                        m_lastTouch = touch;
                    }
                }
            }
            else
            {
                if (touch.fingerId == m_lastTouch.fingerId)
                {
                    if (touch.phase == TouchPhase.Moved)
                    {
                        // This distance is in screen pixels, unlike the world-unit check in the
                        // mouse variant.
                        if (Vector2.Distance(m_lastTouch.position, touch.position) > m_minSwipeDistance)
                        {
                            // Move character in this direction
                            Vector2 direction = (touch.position - m_lastTouch.position);
                            direction.Normalize();
                            m_rigidBody2d.velocity = direction * m_moveSpeed;

                            m_curMoveTimeCountdown = m_moveTimeSeconds;
                            // Clearing the id lets a new touch on the player start the next swipe.
                            m_lastTouch.fingerId = -1; // Remove last touch
                        }
                    }
                }
            }
        }

        if (m_curMoveTimeCountdown <= 0.0f)
        {
            m_rigidBody2d.velocity = Vector2.zero;
        }
        else
        {
            // With m_moveTimeSeconds at 1, the swipe velocity is held for about one second before
            // being zeroed every frame.
            m_curMoveTimeCountdown -= Time.deltaTime;
        }

    }
}
