using UnityEngine;

public class OutroInstancer : MonoBehaviour
{
    public GameObject transitionFrom, transitionTo; // when transitioning from one game music to another (not on screen transition!)
    private GameObject newMusicPlayer;
    private AudioBridge m_audioBridge;

    // Start is called before the first frame update
    void Start()
    {
        if (GameObject.Find(transitionFrom.transform.name) != null)
        {
            newMusicPlayer = Instantiate(transitionTo);
            m_audioBridge = newMusicPlayer.GetComponent<AudioBridge>();
            // set the bridge from to the other audio source that was instantiated
            if (m_audioBridge != null)
            {
                m_audioBridge.bridgeFrom = transitionFrom;
            }
        }
    }

}
