using UnityEngine;

public class MenuSound : MonoBehaviour
{
    public AudioClip menuSelectSound;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayMenuSound()
    {
        AudioManager audioManager = FindObjectOfType<AudioManager>();
        audioManager.PlaySound(menuSelectSound, false);
    }

}
