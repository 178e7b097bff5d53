/*
 * Spawns a wave of dwarfs every m_secondsBetweenSpawns seconds. Each wave puts three dwarfs at
 * every spawn zone: one unit above, one left and one right of the zone's centre. Each dwarf is
 * sent toward its nearest EscapePoint through the pathfinding destination setter. Escape points
 * are collected once at Start, so points created later are never targeted.
 */
using Pathfinding;
using UnityEngine;

public class DwarfSpawnController : MonoBehaviour
{
    public GameObject[] m_spawnZones;
    public GameObject m_dwarf;
    public float m_secondsBetweenSpawns = 15.0f; // number of seconds between dwarf spawns

    public GameObject[] m_escapePoint;

    /// <summary>
    /// Holds only the setter of the most recently spawned dwarf, and each SpawnDwarf call
    /// overwrites it.
    /// </summary>
    private AIDestinationSetter m_destination;

    /// <summary>
    /// The timer starts at zero, so the first wave spawns on the first frame.
    /// </summary>
    private float m_curTimeBetweenSpawns;

    // Start is called before the first frame update
    void Start()
    {
        m_escapePoint = GameObject.FindGameObjectsWithTag("EscapePoint");
    }

    // Update is called once per frame
    void Update()
    {
        if(m_curTimeBetweenSpawns <= 0)
        {
            foreach (GameObject spawnZone in m_spawnZones)
            {
                SpawnDwarf(spawnZone, new Vector2(0, 1));
                SpawnDwarf(spawnZone, new Vector2(-1, 0));
                SpawnDwarf(spawnZone, new Vector2(1, 0));
            }
            
            // Resetting drops any overshoot, and a wave spawns on the frame after the countdown
            // reaches zero or below.
            m_curTimeBetweenSpawns = m_secondsBetweenSpawns;
        }
        else
        {
            m_curTimeBetweenSpawns -= Time.deltaTime;
        }
    }

    // offset.x & offset.y shoud be -1,0,or 1
    void SpawnDwarf(GameObject spawnZone, Vector2 offset)
    {
        Vector3 newOffSet = new Vector3(offset.x, offset.y, 0);
        GameObject instantiatedDwarf = Instantiate(m_dwarf, spawnZone.transform.position + newOffSet, m_dwarf.transform.rotation);
        // Disabling DetectPlayer keeps its Update from switching AIPath on and off by player
        // distance while the dwarf heads for its exit.
        instantiatedDwarf.GetComponent<DetectPlayer>().enabled = false;
        m_destination = instantiatedDwarf.GetComponent<AIDestinationSetter>();
        m_destination.target = GetNearsetEscapePoint(instantiatedDwarf.transform);
    }


    /// <summary>
    /// Scans for the smallest straight-line distance, starting from the first point, and ties keep
    /// the earlier point. For example, a dwarf at (0,0) with points at (3,4) and (0,2) gets
    /// distances 5 and 2, so the second point wins. An empty array throws here.
    /// </summary>
    Transform GetNearsetEscapePoint(Transform referencePosition)
    {
        float x = referencePosition.position.x - m_escapePoint[0].transform.position.x;
        float y = referencePosition.position.y - m_escapePoint[0].transform.position.y;
        float distance = Mathf.Sqrt(x * x + y * y);
        Transform distPoint = m_escapePoint[0].transform;

        foreach (GameObject point in m_escapePoint)
        {
            x = referencePosition.position.x - point.transform.position.x;
            y = referencePosition.position.y - point.transform.position.y;
            float comparer = Mathf.Sqrt(x * x + y * y);

            if (comparer < distance)
            {
                distance = comparer;
                distPoint = point.transform;
            }
        }

        return distPoint;
    }

}
