using UnityEngine;

public class Sprite_Animate : MonoBehaviour
{
    public Rigidbody2D playerRigidbody;
    public Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        GameObject player = GameObject.Find("Player");
        playerRigidbody = player.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        animator.SetFloat("Speed", Mathf.Abs(playerRigidbody.velocity.x));
    }
}
