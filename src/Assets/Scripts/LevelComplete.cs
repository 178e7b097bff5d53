/*
 * Ends the level when anything enters this trigger while the player's PlayerSizeController reports
 * no dwarves remaining, then loads the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelComplete : MonoBehaviour
{

    PlayerSizeController m_PlayerSizeController;

    private void Start()
    {
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            m_PlayerSizeController = player.GetComponent<PlayerSizeController>();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // If no object named "Player" existed at Start, every trigger entry is ignored.
        if (m_PlayerSizeController == null)
        {
            return;
        }

        if (m_PlayerSizeController.m_numDwarvesRemaining <= 0)
        {
            SceneManager.LoadScene("MainMenu");
        }
    }
}
