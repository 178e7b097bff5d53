using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private AudioSource src;

    // Start is called before the first frame update
    void Start()
    {
        src = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlaySound(AudioClip clip, bool isLooping = false)
    {
        src.clip = clip;
        src.loop = isLooping;
        if (isLooping)
        {
            src.Play();
        }
        else
        {
            src.PlayOneShot(clip);
        }
    }
}
