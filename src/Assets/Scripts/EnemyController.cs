/*
 * Handles an enemy's death. Die spawns the death particle effect and hat at the enemy's position,
 * lowers the GameManager's small or big dwarf count by size without going below zero, and destroys
 * the enemy.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public float timeBonus = 5f;
    public GameObject deathParticleEffect;
    public GameObject deathHat;

    private GameObject game;
    private GameManager gameManager;
    private SizeCategoryComponent sizeCategoryComponent;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a scene object named GameManager with that component and a SizeCategoryComponent
        // on this object, because Die uses both.
        game = GameObject.Find("GameManager");
        gameManager = game.GetComponent<GameManager>();
        sizeCategoryComponent = gameObject.GetComponent<SizeCategoryComponent>();
    }

    /// <summary>
    /// Die is virtual, so derived enemies may replace this death handling.
    /// </summary>
    public virtual void Die()
    {
        Instantiate(deathParticleEffect, gameObject.transform.position, deathParticleEffect.transform.rotation);
        Instantiate(deathHat, gameObject.transform.position, deathHat.transform.rotation);
        if(sizeCategoryComponent.currentSizeCategory == SizeCategory.Small && gameManager.m_smallDwarfCount > 0)
        {
            gameManager.m_smallDwarfCount--;
        }
        else if(sizeCategoryComponent.currentSizeCategory == SizeCategory.Medium && gameManager.m_bigDwarfCount > 0)
        {
            // Medium counts as big, and other sizes leave both counts unchanged.
            gameManager.m_bigDwarfCount--;
        }
        Destroy(gameObject);
    }
}
