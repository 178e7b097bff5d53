/*
 * Counts the enemies the player has eaten and derives its size class from that count.
 * HandleEnemyCollision compares size classes to choose eat, damage or nothing. EatEnemy grows the
 * player and credits time and score, then UpdateSizeClass checks the thresholds, notifies the
 * GameManager and rescales. TakeDamage starts invincibility and stun timers, which Update counts
 * down while it fades the sprites and freezes the Rigidbody2D.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSizeController : MonoBehaviour
{
    public int m_numDwarvesForMediumSize = 10;
    public int m_numDwarvesForLargeSize = 20;

    public float m_growFactor = 1.1f;
    public float m_growFactorMinor = 1.05f;

    public float m_maxInvincibilitySecondsAfterDamage = 1.0f;
    public float m_maxStunSecondsAfterDamage = 1.0f;
    public float m_eatAnimationTime = 1.0f;

    private float m_curInvincibilitySecondsAfterDamage = 0.0f;
    private float m_curStunSecondsAfterDamage = 0.0f;
    private float m_eatAnimationTimer = 0.0f;

    public GameObject m_dwarfScorePrefab;

    public AudioClip catHurtFullClip;
    public List<AudioClip> catHurtSounds;
    public AudioClip sizeChangeSound;
    public AudioClip enemyEatSound;

    /// <summary>
    /// Starts at the large-size threshold and drops by one for each enemy eaten while the player is
    /// not yet large.
    /// </summary>
    [HideInInspector] public int m_numDwarvesRemaining;
    /// <summary>
    /// Compared with both thresholds: with the defaults, 10 eaten makes the player medium and 20
    /// makes it large.
    /// </summary>
    public int m_curNumDwarvesEaten;
    private bool m_isInvincible = false;
    public bool m_isStunned = false;
    public bool m_isEating = false;

    SizeCategoryComponent m_curSizeCategoryComp;

    SpriteRenderer[] m_spriteRenderers;

    GameManager m_gameManager;

    Rigidbody2D m_rigidBody2D;

    PlayerControllerTapAndHold m_playerInput;

    GameObject m_stunVisual;

    DwarfScoreSpawner m_scoreSpawner;

    Camera mainCam;

    void Start()
    {
        m_numDwarvesRemaining = m_numDwarvesForLargeSize;
        m_curSizeCategoryComp = GetComponent<SizeCategoryComponent>();
        m_spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        m_stunVisual = GameObject.Find("StunnedFace");
        m_gameManager = FindObjectOfType<GameManager>();
        m_gameManager.HandlePlayerSizeChange(SizeCategory.Small);
        m_rigidBody2D = GetComponent<Rigidbody2D>();
        m_playerInput = GetComponent<PlayerControllerTapAndHold>();
        GameObject scoreSpawner = GameObject.Find("HUD");
        m_scoreSpawner = scoreSpawner.GetComponent<DwarfScoreSpawner>();
        mainCam = Camera.main;

        // Appends three subclips of the full hurt clip. TakeDamage picks among indices 0 to 2,
        // which are these subclips when the inspector list starts empty.
        catHurtSounds.Add(GetComponent<AudioClipper>().MakeSubclip(catHurtFullClip, 1, 2));
        catHurtSounds.Add(GetComponent<AudioClipper>().MakeSubclip(catHurtFullClip, 9, 10));
        catHurtSounds.Add(GetComponent<AudioClipper>().MakeSubclip(catHurtFullClip, 4, 6));
    }

    void Update()
    {
        if (m_curInvincibilitySecondsAfterDamage > 0.0f)
        {
            m_curInvincibilitySecondsAfterDamage -= Time.deltaTime;
            // Every sprite is drawn at half alpha while the timer runs, then restored to full
            // alpha on the frame the timer reaches zero.
            foreach (SpriteRenderer spriteRenderer in m_spriteRenderers)
            {
                Color newColor = spriteRenderer.color;
                newColor.a = 0.5f;
                spriteRenderer.color = newColor;
                if (m_curInvincibilitySecondsAfterDamage <= 0.0f)
                {
                    newColor.a = 1.0f;
                    spriteRenderer.color = newColor;
                    m_isInvincible = false;
                }
            }
        }
        if (m_curStunSecondsAfterDamage > 0.0f)
        {
            m_curStunSecondsAfterDamage -= Time.deltaTime;
            if (m_curStunSecondsAfterDamage <= 0.0f)
            {
                m_isStunned = false;
                // Releases the FreezeAll applied by TakeDamage, leaving only rotation locked.
                m_rigidBody2D.constraints = RigidbodyConstraints2D.FreezeRotation;
            }
        }

        m_stunVisual.SetActive(m_isStunned);
        // m_isEating stays true for m_eatAnimationTime seconds after each EatEnemy call.
        if (m_eatAnimationTimer > 0.0f)
        {
            m_isEating = true;
            m_eatAnimationTimer -= Time.deltaTime;
        }
        else
        {
            m_isEating = false;
        }
    }

    public void HandleEnemyCollision(GameObject enemy)
    {
        SizeCategory enemySizeCategory = enemy.GetComponentInParent<SizeCategoryComponent>().currentSizeCategory;

        // A small player eats small enemies and is hurt by medium ones. A medium player eats small
        // and medium ones, and a large player eats all. A large enemy does nothing to a small or
        // medium player.
        switch (m_curSizeCategoryComp.currentSizeCategory)
        {
            case SizeCategory.Small:
                if (enemySizeCategory == SizeCategory.Small)
                {
                    EatEnemy(enemy);
                }
                else if (enemySizeCategory != SizeCategory.Large)
                {
                    TakeDamage();
                }
                break;
            case SizeCategory.Medium:
                if (enemySizeCategory == SizeCategory.Small || enemySizeCategory == SizeCategory.Medium)
                {
                    EatEnemy(enemy);
                }
                else if (enemySizeCategory != SizeCategory.Large)
                {
                    TakeDamage();
                }
                break;
            case SizeCategory.Large:
                EatEnemy(enemy);
                break;
        }

        // Runs after every collision, so an eat that crosses a threshold changes size at once.
        UpdateSizeClass();
    }

    private void UpdateSizeClass()
    {
        SizeCategory originalSizeCategory = m_curSizeCategoryComp.currentSizeCategory;
        if (m_curNumDwarvesEaten >= m_numDwarvesForLargeSize)
        {
            m_curSizeCategoryComp.currentSizeCategory = SizeCategory.Large;
        }
        else if (m_curNumDwarvesEaten >= m_numDwarvesForMediumSize)
        {
            m_curSizeCategoryComp.currentSizeCategory = SizeCategory.Medium;
        }
        else
        {
            m_curSizeCategoryComp.currentSizeCategory = SizeCategory.Small;
        }
        if (originalSizeCategory != m_curSizeCategoryComp.currentSizeCategory)
        {
            m_gameManager.HandlePlayerSizeChange(m_curSizeCategoryComp.currentSizeCategory);
            FindObjectOfType<AudioManager>().PlaySound(sizeChangeSound, false);
            gameObject.GetComponent<ParticleSystemHandler>().DisplayParticleEffect();

            switch (m_curSizeCategoryComp.currentSizeCategory)
            {
                case SizeCategory.Medium:
                    // These absolute scales replace any growth EatEnemy has multiplied in: medium
                    // is 1.7 and large is 1.7 × 1.7 = 2.89. A change back to small leaves the
                    // scale as it is.
                    transform.localScale = Vector3.one * 1.7f;
                    break;
                case SizeCategory.Large:
                    transform.localScale = Vector3.one * 1.7f * 1.7f;
                    break;
                default:
                    break;
            }
        }
    }

    private void EatEnemy(GameObject enemy)
    {
        m_eatAnimationTimer = m_eatAnimationTime;
        EnemyController enemyController = enemy.GetComponentInParent<EnemyController>();
        if (enemyController != null)
        {
            // Disabling the collider on the hit object stops it from colliding again.
            enemy.GetComponent<BoxCollider2D>().enabled = false;
            enemyController.Die();
        }
        // Grow player, if we're not already large
        if (m_curSizeCategoryComp.currentSizeCategory != SizeCategory.Large)
        {
            // Each eat multiplies the scale by m_growFactorMinor, so three eats at 1.05 give about
            // 1.16 times the size.
            transform.localScale = transform.localScale * m_growFactorMinor;
            m_numDwarvesRemaining--;
        }

        // Allow bonus growth if the enemy was a non large
        if (enemy.GetComponentInParent<SizeCategoryComponent>().currentSizeCategory != SizeCategory.Large)
        {
            m_curNumDwarvesEaten++;
            if (m_scoreSpawner != null)
            {
                m_scoreSpawner.SpawnDwarfScore(enemyController.timeBonus, transform.position);
            }

            m_gameManager.AddTime(enemyController.timeBonus);
        }
        FindObjectOfType<AudioManager>().PlaySound(enemyEatSound, false);
    }

    public void TakeDamage()
    {
        // During invincibility, further hits cause no stun, shake or sound.
        if (m_isInvincible == true)
        {
            return;
        }

        // A large player is neither stunned nor made invincible, but still gets the shake and the
        // hurt sound.
        if (m_curSizeCategoryComp.currentSizeCategory != SizeCategory.Large)
        {
            m_rigidBody2D.constraints = RigidbodyConstraints2D.FreezeAll;
            m_curInvincibilitySecondsAfterDamage = m_maxInvincibilitySecondsAfterDamage;
            m_isInvincible = true;

            m_curStunSecondsAfterDamage = m_maxStunSecondsAfterDamage;
            m_isStunned = true;
        }

        mainCam.GetComponent<CameraShake>().Shake(0.5f, 0.25f);

        // Integer Random.Range excludes its upper bound, so this gives 0, 1 or 2.
        int sound = Random.Range(0, 3);

        if (sound == 0)
        {
            FindObjectOfType<AudioManager>().PlaySound(catHurtSounds[0], false);
        } else if (sound == 1)
        {
            FindObjectOfType<AudioManager>().PlaySound(catHurtSounds[1], false);
        } else if (sound == 2)
        {
            FindObjectOfType<AudioManager>().PlaySound(catHurtSounds[2], false);
        }
    }
}
