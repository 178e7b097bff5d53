/*
 * Passes a scene name across a scene change. Callers store the name in the static SceneSwitchInfo
 * and then load the loading scene. There, SceneLoader starts loading the stored scene
 * asynchronously in Start while Update cycles the dots of a label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class SceneSwitchInfo
{
    /// <summary>
    /// Static, so the value survives the scene load that brings SceneLoader up.
    /// </summary>
    public static string m_sceneToLoad = "";
}

public class SceneLoader : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadNewScene());
    }

    public Text m_loadingText;

    public float m_maxLoadingAnimationSeconds;
    private float m_curLoadingAnimationSeconds = 0;

    // Update is called once per frame
    void Update()
    {
        m_curLoadingAnimationSeconds += Time.deltaTime;
        // With m_maxLoadingAnimationSeconds at 2, the label gains a dot after 0.5, 1 and 1.5
        // seconds and resets after 2.
        if (m_curLoadingAnimationSeconds > m_maxLoadingAnimationSeconds)
        {
            m_curLoadingAnimationSeconds = 0.0f;
            m_loadingText.text = "Loading";
        }
        else if (m_curLoadingAnimationSeconds > m_maxLoadingAnimationSeconds * 0.75f)
        {
            m_loadingText.text = "Loading...";
        }
        else if (m_curLoadingAnimationSeconds > m_maxLoadingAnimationSeconds * 0.5f)
        {
            m_loadingText.text = "Loading..";
        }
        else if (m_curLoadingAnimationSeconds > m_maxLoadingAnimationSeconds * 0.25f)
        {
            m_loadingText.text = "Loading.";
        }
    }

    IEnumerator LoadNewScene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(SceneSwitchInfo.m_sceneToLoad);

        while (!async.isDone)
        {
            // Yields once per frame until the load finishes, so Update keeps animating meanwhile.
            yield return null;
        }
    }
}
