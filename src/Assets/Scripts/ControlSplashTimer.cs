using UnityEngine;
using UnityEngine.SceneManagement;

public class ControlSplashTimer : MonoBehaviour
{


    public GameObject eventSystem;
    public float delay;

    private MoveEatGrow eventScript;
    private float time;
    // Start is called before the first frame update
    void Start()
    {
        time = 0;
        eventScript = eventSystem.GetComponent<MoveEatGrow>();
    }

    // Update is called once per frame
    void Update()
    {

        // The countdown only runs after the splash creature has been eaten.
        if (eventScript.eaten)
        {
            time += Time.deltaTime;

        }
        // With delay at 0, this triggers on the first frame even before anything is eaten.
        if (time >= delay)
        {
            // Level1 is passed through SceneSwitchInfo; the loading scene is what loads here.
            SceneSwitchInfo.m_sceneToLoad = "Level1";
            SceneManager.LoadScene("LoadingScene");
        }


    }
}
