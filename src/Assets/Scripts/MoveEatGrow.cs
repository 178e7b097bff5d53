/*
 * Runs a three-prompt tutorial. The move prompt shows until the player's Rigidbody2D moves, then
 * the eat prompt and the hidden enemy appear. Once the enemy object is destroyed, the grow prompt
 * shows and eaten becomes true.
 */
using UnityEngine;

public class MoveEatGrow : MonoBehaviour
{
    public GameObject player, enemy, MoveText, EatText, GrowText;
    public float textDisplayTime = 1.0f;
    public Rigidbody2D rb;

    [HideInInspector]
    public bool eaten;

    void Awake()
    {
        // Tag lookups find only active objects, so they run in Awake, before Start hides the
        // prompts and the enemy.
        MoveText = GameObject.FindGameObjectWithTag("moveText");
        EatText = GameObject.FindGameObjectWithTag("eatText");
        GrowText = GameObject.FindGameObjectWithTag("growText");

        player = GameObject.FindGameObjectWithTag("Player");
        enemy = GameObject.FindGameObjectWithTag("Enemy");
        enemy.SetActive(false);
    }
    void Start()
    {
        MoveText.SetActive(true);
        EatText.SetActive(false);
        GrowText.SetActive(false);
        enemy.SetActive(false);
        rb = player.GetComponent<Rigidbody2D>();
        eaten = false;
    }

    // Update is called once per frame
    void Update()
    {
        // enemy gets set active after you start to move around
        if (rb.velocity.magnitude > 0 && enemy)
        {
            MoveText.SetActive(false);
            EatText.SetActive(true);
            enemy.SetActive(true);
        }
        // when all enemies are gone
        else if (!enemy)
        {
            // Unity's bool check on enemy turns false once it is destroyed, selecting this branch
            // every frame afterward.
            EatText.SetActive(false);
            GrowText.SetActive(true);
            eaten = true;
        }
    }
}
