using UnityEngine;
using UnityEngine.SceneManagement;

public class GuildhallSplashTimer : MonoBehaviour
{
    public float delay;
    private float time;
    // Start is called before the first frame update
    void Start()
    {
        time = 0;
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time >= delay)
        {
            SceneManager.LoadScene("FlyingTrebuchetScreen");
        }
    }
}
