/*
 * Scene-navigation actions. Menus, credits and level select load directly. The controls screen and
 * each level go through the loading scene, after their name is stored in SceneSwitchInfo for
 * SceneLoader.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SwitchNewGame : MonoBehaviour
{
    public void GoToMenuScene()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void GoToControlsSplashScreen()
    {
        // Must be set before the loading scene loads, since SceneLoader reads it in its Start.
        SceneSwitchInfo.m_sceneToLoad = "TouchAndHoldScene";
        SceneManager.LoadScene("LoadingScene");
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void GoToCredits()
    {
        SceneManager.LoadScene("Credits");
    }

    public void GoToLevleSelect() 
    {
        SceneManager.LoadScene("LevelSelect");
    }

    public void GoToLevel1()
    {
        // The same pattern holds for each level method; only the stored name differs.
        SceneSwitchInfo.m_sceneToLoad = "Level1";
        SceneManager.LoadScene("LoadingScene");
    }

    public void GoToLevel2()
    {
        SceneSwitchInfo.m_sceneToLoad = "Level2";
        SceneManager.LoadScene("LoadingScene");
    }

    public void GoToLevel3()
    {
        SceneSwitchInfo.m_sceneToLoad = "Level3";
        SceneManager.LoadScene("LoadingScene");
    }

    public void GoToLevel4()
    {
        SceneSwitchInfo.m_sceneToLoad = "Level4";
        SceneManager.LoadScene("LoadingScene");
    }

    public void GoToLevel5()
    {
        SceneSwitchInfo.m_sceneToLoad = "Level5";
        SceneManager.LoadScene("LoadingScene");
    }

    public void GoToLevel6()
    {
        SceneSwitchInfo.m_sceneToLoad = "Level6";
        SceneManager.LoadScene("LoadingScene");
    }
}
