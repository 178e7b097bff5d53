using UnityEngine;

public class DwarfScoreController : MonoBehaviour
{
    public float m_flySpeed = 10.0f;

    private Vector3 m_timerPosition;

    // Start is called before the first frame update
    void Start()
    {
        // Subtracting -2 in y puts the target two units above the timer display.
        m_timerPosition = GameObject.Find("TimeDisplay").transform.position - new Vector3(0.0f, -2.0f, 0.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if(Vector3.Distance(transform.position, m_timerPosition) < 2.0f)
        {
            Destroy(gameObject);
        }
        // Covers a fixed fraction of the remaining gap each frame (speed 10 at 0.016 s is 16%). It
        // never arrives exactly, hence the 2-unit cutoff.
        transform.position += (m_timerPosition - transform.position) * m_flySpeed * Time.deltaTime;
    }
}
