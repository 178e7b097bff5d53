/*
 * Drives the cat's Animator and sprites each frame. It reads the parent Rigidbody2D's velocity and
 * the parent PlayerSizeController's eating and stunned flags, shows one of two eating-face
 * objects, and mirrors the sprites by horizontal direction.
 */
using UnityEngine;

public class KittyAnimation : MonoBehaviour
{
    //control variables
    private Animator animator;
    private Rigidbody2D rb2D;
    private SpriteRenderer sprite;
    private bool isUp;
    private PlayerSizeController m_playerSizeController;
    private GameObject idleEat;
    private GameObject walkEat;
    private SpriteRenderer walkEatSprite;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        rb2D = GetComponentInParent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();
        m_playerSizeController = GetComponentInParent<PlayerSizeController>();

        // GameObject.Find returns only active objects, so both faces must be active when Start
        // runs or these lookups come back null.
        idleEat = GameObject.Find("IdleEatFace");
        walkEat = GameObject.Find("WalkEatFace");
        walkEatSprite = walkEat.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Speeds at or below 1.25 count as idle, so a small drift doesn't play the walk animation.
        bool walking = (rb2D.velocity.magnitude > 1.25f);
        animator.SetBool("Walking", walking);
        animator.SetBool("IsUp",false);
        animator.SetBool("Stunned", m_playerSizeController.m_isStunned);

        if (m_playerSizeController.m_isEating)
        {
            // While eating, exactly one face is shown: the walking face when moving, the idle face
            // otherwise.
            idleEat.SetActive(!walking);
            walkEat.SetActive(walking);
        }
        else
        {
            idleEat.SetActive(false);
            walkEat.SetActive(false);
        }

        // flip the sprites to face the direction of movement on the x axis
        if (rb2D.velocity.x < 0)
        {
            sprite.flipX = true;
            // The walking eat face always gets the opposite flip of the body, and zero horizontal
            // velocity counts as facing right.
            walkEatSprite.flipX = false;
        }
        else
        {
            sprite.flipX = false;
            walkEatSprite.flipX = true;
        }
    }
}
