using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject m_target;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(m_target == null)
        {
            return;
        }
        
        // The camera keeps its own z so that it stays at the same depth while tracking x and y.
        // With no target it stays where it is.
        Vector3 targetPosition = new Vector3(
            m_target.transform.position.x, 
            m_target.transform.position.y,
            transform.position.z);
        transform.position = targetPosition; 
    }
}
