/*
 * Jitters the main camera's local position for a given time. Shake stores the request and starts a
 * coroutine. Each frame, the coroutine adds a random x and y offset of up to magnitude, then
 * lowers magnitude.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public float duration = 1.0f;
    public float magnitude = 1.0f;

    private Camera mainCam;
    private Vector3 originalPos;

    // Start is called before the first frame update
    void Start()
    {
        mainCam = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Shake(float dur, float mag)
    {
        // Each call starts its own coroutine, so overlapping shakes run at the same time.
        duration = dur; magnitude = mag;
        StartCoroutine(ShakeCamera(duration, magnitude));
    }

    private IEnumerator ShakeCamera(float duration, float magnitude)
    {
        float elapsed = 0.0f;


        while (elapsed < duration)
        {
            // Offsets are added to the current position, so they build up across frames.
            Vector3 camPos = new Vector3(
                Random.Range(-1f, 1f) * magnitude + mainCam.transform.localPosition.x,
                Random.Range(-1f, 1f) * magnitude + mainCam.transform.localPosition.y,
                mainCam.transform.localPosition.z
            );

            mainCam.transform.localPosition = camPos;

            elapsed += Time.deltaTime;

            if(magnitude > 0)
            {
                // Magnitude falls by 0.1 per second, so 0.5 reaches zero after about 5 seconds and
                // may end slightly negative.
                magnitude -= Time.deltaTime / 10;
            }


            yield return null;
        }
    }
}
