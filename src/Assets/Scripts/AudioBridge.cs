/*
 * Hands music from one track object to the next. The bridge stays only while an object named like
 * bridgeFrom exists. Once its own AudioPlayer is playing and is the sole Music-tagged object, it
 * spawns bridgeTo, or without one it stops looping.
 */
using UnityEngine;

public class AudioBridge : MonoBehaviour
{
    public GameObject bridgeFrom;
    public GameObject bridgeTo;
    private AudioSource source;
    private AudioPlayer m_audioPlayer;



    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
        m_audioPlayer = GetComponent<AudioPlayer>();
        // The lookup is by name, so any object with the same name keeps this bridge alive.
        if (bridgeFrom == null || GameObject.Find(bridgeFrom.transform.name) == null)
        {
            if (bridgeTo != null)
            {
                Instantiate(bridgeTo);
            }
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectsWithTag("Music").Length == 1 && m_audioPlayer.playing)
        {
            if (bridgeTo != null)
            {
                Instantiate(bridgeTo);
                return;
            }
            source.loop = false;
        }
    }
}
