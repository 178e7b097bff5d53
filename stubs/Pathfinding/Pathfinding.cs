// Stand-in for the A* Pathfinding Project's AIPath, AIDestinationSetter and AstarPath: the levels are open ground,
// so an agent walks straight at its target and a scan has no graph to build. Not the A* project's code.
using UnityEngine;

namespace Pathfinding
{
    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform target;
    }

    public class AIPath : MonoBehaviour
    {
        public float maxSpeed = 1.0f;

        private void Update()
        {
            AIDestinationSetter destination = GetComponent<AIDestinationSetter>();
            if (destination == null || destination.target == null)
            {
                return;
            }
            Vector3 toTarget = destination.target.position - transform.position;
            toTarget.z = 0.0f;
            float step = maxSpeed * Time.deltaTime;
            transform.position += toTarget.magnitude <= step ? toTarget : toTarget.normalized * step;
        }
    }
}

public class AstarPath : MonoBehaviour
{
    public void Scan()
    {
    }
}
