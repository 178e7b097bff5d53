/*
 * Plays a cut of m_clip as looping music and takes turns with the other Music-tagged objects. An
 * instance plays only when it is the sole one. It stops looping once another appears and destroys
 * itself when its audio ends. A waiting instance starts once it is alone.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour
{
    public float startTime;
    public float endTime;
    public AudioClip m_clip;
    [HideInInspector]
    private GameObject[] objs;
    public bool playing;
    private float time;

    private AudioSource source;

    

    // Start is called before the first frame update
    void Start()
    {
        source = gameObject.GetComponent<AudioSource>();
        // Needs an AudioClipper on this object, and startTime and endTime are seconds into m_clip.
        source.clip = GetComponent<AudioClipper>().MakeSubclip(m_clip, startTime, endTime);
        source.volume = 0.6f;
        
        source.loop = true;
        if(GameObject.FindGameObjectsWithTag("Music").Length == 1)
        {
            source.Play();
            playing = true;
        }
        else
        {
            playing = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (playing && GameObject.FindGameObjectsWithTag("Music").Length > 1)
        {
            source.loop = false;
        }
        if(playing && !source.isPlaying)
        {
            Destroy(gameObject);
        }
        if(!playing && GameObject.FindGameObjectsWithTag("Music").Length == 1)
        {
            source.Play();
            playing = true;
        }
        time += Time.deltaTime;
        // A waiting instance older than one second is removed while three or more Music objects
        // exist.
        if (time >= 1 && !playing && GameObject.FindGameObjectsWithTag("Music").Length > 2)
        {
            Destroy(gameObject);
        }
    }
    
}
