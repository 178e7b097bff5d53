/*
 * Button handlers that each load a scene by name. Method numbers and scene names differ, so
 * LoadLevel1 opens "Level3".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
   public void LoadLevel1()
    {
        SceneManager.LoadScene("Level3");
    }

    public void LoadLevel2()
    {
        SceneManager.LoadScene("Level4");
    }

    public void LoadLevel3()
    {
        SceneManager.LoadScene("Level5");
    }
    public void LoadLevelMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
