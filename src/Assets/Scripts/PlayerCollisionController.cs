/*
 * Forwards the player's trigger hits to the parent PlayerSizeController: Enemy tags go to
 * HandleEnemyCollision, Boulder tags to TakeDamage, and other tags are ignored.
 */
using UnityEngine;

public class PlayerCollisionController : MonoBehaviour
{
    private PlayerSizeController m_sizeController;

    // Start is called before the first frame update
    void Start()
    {
        m_sizeController = GetComponentInParent<PlayerSizeController>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy")
        {
            m_sizeController.HandleEnemyCollision(collision.gameObject);
            return;
        }

        if (collision.tag == "Boulder")
        {
            m_sizeController.TakeDamage();
        }
    }
}
