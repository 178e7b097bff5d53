using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float m_moveSpeed = 10.0f;
    private Rigidbody2D m_rigidBody2d;

    // Start is called before the first frame update
    void Start()
    {
        m_rigidBody2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_rigidBody2d == null)
        {
            return;
        }

        float horizontalInput = Input.GetAxis("Horizontal");
        float verticalInput = Input.GetAxis("Vertical");

        Vector2 moveDirection = new Vector2(horizontalInput, verticalInput);
        m_rigidBody2d.AddForce(moveDirection * m_moveSpeed);
    }
}
