/*
 * Copies the span from start to stop seconds of a clip into a new two-channel clip at the same
 * sample rate.
 */
using UnityEngine;

public class AudioClipper : MonoBehaviour
{

    public AudioClip MakeSubclip(AudioClip clip, float start, float stop)
    {
        int frequency = clip.frequency;
        float timeLength = stop - start;
        // For example, at 44100 Hz with start 2 and stop 4, this reads 88200 frames from offset
        // 88200.
        int samplesLength = (int)(frequency * timeLength);
        AudioClip newClip = AudioClip.Create(clip.name + "-sub", samplesLength, 2, frequency, false);
        float[] data = new float[samplesLength * 2];
        clip.GetData(data, (int)(frequency * start));
        newClip.SetData(data, 0);
        return newClip;
    }

}
