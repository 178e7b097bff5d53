/*
 * Enemy that fires boulders at the player. Update counts a cooldown down, and once it is spent,
 * Attack sets the animator's Fire flag if the player is in range, inside the vision cone and
 * unobstructed. TrebuchetShoot launches the boulder from the animation and calls ResetShotCooldown
 * to restart the cycle. Die replaces the trebuchet with a ring of loot enemies registered with the
 * GameManager.
 */
using UnityEngine;

public class TrebuchetController : EnemyController
{
    public int m_lootCount = 30;
    public float m_lootSpawnRadius = 2.0f;
    public GameObject m_loot;

    public GameObject trebuchetDeathEffect;
    public AudioClip trebuchetBreakSound;

    public float m_shotCooldownSeconds = 2.0f;
    public float m_shotRange = 3.0f;
    public float m_shotSpeed = 15.0f;
    public float m_visionRangeDegrees = 150.0f;
    private float m_curShotCooldownSeconds = 0.0f;

    public GameObject m_boulderPrefab;

    GameObject game;
    GameManager gameManager;

    private GameObject m_player;
    private int m_obstacleLayer;

    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        game = GameObject.Find("GameManager");
        gameManager = game.GetComponent<GameManager>();
        anim = GetComponentInChildren<Animator>();   //gets the animator
        m_player = GameObject.FindGameObjectWithTag("Player");
        // Raycast mask of every layer except 9 and 10, so only colliders on other layers block
        // line of sight.
        m_obstacleLayer = ~((1 << 9) | (1 << 10));
    }

    // Update is called once per frame
    void Update()
    {
        if (m_player == null)
        {
            return;
        }
        // Clears Fire once the cooldown drops below half a second, including while it sits at
        // zero.
        if (m_curShotCooldownSeconds < 0.5f)
        {
            anim.SetBool("Fire", false);
        }
        if (m_curShotCooldownSeconds > 0f)
        {
            m_curShotCooldownSeconds -= Time.deltaTime;
            // While the cooldown is zero, Attack runs every frame, so Fire keeps being set until
            // Shoot resets the cooldown.
            return;
        }
        
        Attack();
    }
    
    private void Attack()
    {
        if (Vector3.Distance(m_player.transform.position, transform.position) > m_shotRange)
        {
            return;
        }

        if (m_curShotCooldownSeconds <= 0.0f)
        {
            Vector3 directionToPlayer = m_player.transform.position - transform.position;
            directionToPlayer.Normalize();

            // The cone is centered on the trebuchet's local left; with 150 degrees, the player
            // must lie within 75 degrees of it.
            if (Mathf.Abs(Vector3.Angle(-transform.right, directionToPlayer)) > (m_visionRangeDegrees * 0.5f))
            {
                // Player is not within our rotation range
                return;
            }

            float distance = Vector3.Distance(m_player.transform.position, transform.position);
            RaycastHit2D hit = Physics2D.Raycast(transform.position, directionToPlayer, distance, m_obstacleLayer);

            // A null hit means nothing on the masked layers lies along the line up to the player's
            // distance.
            if (hit.collider == null)
            {
                anim.SetBool("Fire", true);
            }
        }
    }

    public void ResetShotCooldown()
    {
        m_curShotCooldownSeconds = m_shotCooldownSeconds;
    }

    public override void Die()
    {
        // Keeps the count from going below zero.
        if (gameManager.m_trebuchetCount > 0)
        {
            gameManager.m_trebuchetCount--;
        }

        // Update the count of dwarees
        gameManager.m_smallDwarfCount += m_lootCount;

        // Spawns m_lootCount enemies at random points within m_lootSpawnRadius; each gets a 0.5
        // time bonus and is registered with the GameManager.
        for (int i = 0; i < m_lootCount; ++i)
        {
            // Adding as Vector2 drops z, so the loot spawns at z 0.
            Vector3 nextSpawnPos = (Vector2)transform.position + Random.insideUnitCircle * m_lootSpawnRadius;
            GameObject newObject = Instantiate(m_loot, nextSpawnPos, Quaternion.identity);

            EnemyController newController = newObject.GetComponent<EnemyController>();
            if (newController != null)
            {
                newController.timeBonus = 0.5f;
            }

            gameManager.AddEnemyTransformToList(newObject.transform);
        }

        FindObjectOfType<AudioManager>().PlaySound(trebuchetBreakSound, false);
        Instantiate(trebuchetDeathEffect, gameObject.transform.position, trebuchetDeathEffect.transform.rotation);
        Destroy(gameObject);
    }

    /// <summary>
    /// Draws the same ray Attack casts, ending at the first hit or at the player.
    /// </summary>
    private void DebugDrawRaycast()
    {
        if (m_player == null)
        {
            return;
        }

        Vector3 directionToPlayer = m_player.transform.position - transform.position;
        directionToPlayer.Normalize();

        float distance = Vector3.Distance(m_player.transform.position, transform.position);
        RaycastHit2D hit = Physics2D.Raycast(transform.position, directionToPlayer, distance, m_obstacleLayer);

        if (hit.transform != null)
        {
            Debug.DrawLine(transform.position, hit.transform.position, Color.green);
        }
        else
        {
            Debug.DrawLine(transform.position, m_player.transform.position, Color.green);
        }
    }

    private void DebugDrawVisionCone()
    {
        Debug.DrawLine(transform.position, transform.right * m_shotRange, Color.yellow);
    }
}
