/*
 * Lives on a child of a trebuchet. It launches one boulder from the child's position toward the
 * player at the parent's shot speed. It then restarts the parent's cooldown, so Update stops
 * re-arming Fire.
 */
using UnityEngine;

public class TrebuchetShoot : MonoBehaviour
{
    private GameObject m_player;
    TrebuchetController m_controller;

    // Start is called before the first frame update
    void Start()
    {
        m_player = GameObject.FindGameObjectWithTag("Player");
        // The parent must carry a TrebuchetController; otherwise Shoot does nothing.
        m_controller = transform.parent.GetComponent<TrebuchetController>();
    }

    //which will be trigger in the animation
    public void Shoot()
    {
        if (m_player == null || m_controller == null)
        {
            return;
        }
        Vector3 directionToPlayer = m_player.transform.position - transform.position;
        directionToPlayer.Normalize();

        //instantiate boulder
        GameObject newProj = Instantiate(m_controller.m_boulderPrefab, transform.position, Quaternion.identity);
        newProj.GetComponent<Rigidbody2D>().velocity = directionToPlayer * m_controller.m_shotSpeed;

        m_controller.ResetShotCooldown();
    }
}
