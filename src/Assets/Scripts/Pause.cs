/*
 * Pause menu handlers: pausing sets Time.timeScale to 0 and shows the panel, and resuming restores
 * 1 and hides it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
    public GameObject pause;
    // Start is called before the first frame update
    void Start()
    {
        pause.SetActive(false);
    }

    public void PauseGame()
    {
        Debug.Log("Called Pause");
        Time.timeScale = 0;
        pause.SetActive(true);
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        pause.SetActive(false);
    }

    public void RestartGame()
    {
        // Time.timeScale is global and isn't set here, so it keeps its current value across the
        // reload.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
