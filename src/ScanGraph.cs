using Pathfinding;
using UnityEngine;

public class ScanGraph : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AstarPath path = GameObject.FindObjectOfType<AstarPath>();
        path.Scan();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
