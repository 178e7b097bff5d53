/*
 * Keeps a stun timer that touching a YarnBall-tagged trigger sets to m_stunTimeSeconds; Update
 * counts it down by frame time until it is zero or slightly below.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public float speed = 10f;
    public float m_stunTimeSeconds = 0.5f;

    private float m_curStunTime = 0.0f;

    private GameObject player;
    private Rigidbody2D body;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        body = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_curStunTime > 0.0f)
        {
            m_curStunTime -= Time.deltaTime;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "YarnBall")
        {
            // A new hit resets the timer rather than adding to it, so two hits 0.2 s apart leave
            // 0.5 s.
            m_curStunTime = m_stunTimeSeconds;
        }
    }
}
