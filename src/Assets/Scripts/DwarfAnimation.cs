/*
 * Drives a dwarf's animator and facing from its movement and state. Every 0.2 seconds it samples
 * its x position. Each frame it compares the current x with that sample to set Walking and flip
 * the sprite and the optional angry mark. It then mirrors the parent's stun and slow flags and
 * shows fear or anger based on the player's size category.
 */
using UnityEngine;

public class DwarfAnimation : MonoBehaviour
{
    private Animator animator;
    private Rigidbody2D rb2D;
    private SpriteRenderer sprite;

    private GameObject player;
    private GameObject dwarf;
    private SizeCategoryComponent m_curSizeCategoryComp;

    private float posX;

    private GetStunned m_getStunned;
    private GetSlowed m_getSlowed;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        rb2D = GetComponentInParent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();
        // InvokeRepeating calls the method by name, so renaming GetCurrentPosition silently stops
        // the sampling.
        InvokeRepeating("GetCurrentPosition", 0f, 0.2f);

        player = GameObject.Find("Player");
        // This script sits on a child object, and its parent is the dwarf whose GetStunned and
        // GetSlowed are found among the parent's children.
        dwarf = transform.parent.gameObject;
        // Needs an object named Player, whose SizeCategoryComponent may be absent; if it is,
        // Update skips the fear logic.
        m_curSizeCategoryComp = player.GetComponent<SizeCategoryComponent>();

        m_getStunned = dwarf.GetComponentInChildren<GetStunned>();
        m_getSlowed = dwarf.GetComponentInChildren<GetSlowed>();

        if (angryMark != null)
        {
            angryMarkSprite = angryMark.GetComponent<SpriteRenderer>();
        }
    }

    void Update()
    {
        // Moving left or standing still keeps the sprite unflipped. Walking is cleared only by the
        // exact equality test below, for example when the sample is 3.0 and x is still 3.0.
        if(transform.position.x <= posX)
        {
            animator.SetBool("Walking", true);
            sprite.flipX = false;
            if(angryMarkSprite != null)
            {
                angryMarkSprite.flipX = false;
            }
                
        }
        else
        {
            animator.SetBool("Walking", true);
            sprite.flipX = true;
            if (angryMarkSprite != null)
            {
                angryMarkSprite.flipX = true;
            }
        }


        if (transform.position.x == posX)
        {
            animator.SetBool("Walking", false);
        }


        animator.SetBool("Frozen", m_getStunned.frozen);
        animator.SetBool("Slowed", m_getSlowed.slowed);

        if (m_curSizeCategoryComp == null)
        {
            return;
        }
        // Afraid holds whenever the player is not Small, and the angry mark shows only while the
        // player is Small.
        animator.SetBool("Afraid", m_curSizeCategoryComp.currentSizeCategory != SizeCategory.Small);
        if (angryMark == null)
        {
            return;
        }
        angryMark.SetActive(m_curSizeCategoryComp.currentSizeCategory == SizeCategory.Small);
    }

    void GetCurrentPosition()
    {
        posX = transform.position.x;
    }

    public GameObject angryMark;
    private SpriteRenderer angryMarkSprite;
}
