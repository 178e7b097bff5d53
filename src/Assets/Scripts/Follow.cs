using UnityEngine;

public class Follow : MonoBehaviour
{
    public Transform toFollow;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (toFollow != null)
        {
            // Copies the full position, including z. With no target, the object stays put.
            gameObject.transform.position = toFollow.position;
        }
    }
}
