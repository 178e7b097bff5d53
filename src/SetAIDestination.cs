/*
 * Steers a pathfinding agent by size, comparing its own size class with the player's each frame.
 * When larger it chases the player; otherwise it targets the escape point chosen by
 * GetNearsetEscapePoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SetAIDestination : MonoBehaviour
{
    private GameObject Player;
    private GameObject[] escapePoints;
    private bool escapePointSet = false;
    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        escapePoints = GameObject.FindGameObjectsWithTag("EscapePoint");
    }

    // Update is called once per frame
    void Update()
    {
        if (Player == null)
        {
            return;
        }

        // If the peasant is of equal or smaller size than the player
        if (GetComponent<SizeCategoryComponent>().currentSizeCategory <= Player.GetComponent<SizeCategoryComponent>().currentSizeCategory)
        {
            GetComponent<Pathfinding.AIDestinationSetter>().target = GetNearsetEscapePoint(gameObject.transform);
            escapePointSet = true;
        }
        if (GetComponent<SizeCategoryComponent>().currentSizeCategory > Player.GetComponent<SizeCategoryComponent>().currentSizeCategory)
        {
            GetComponent<Pathfinding.AIDestinationSetter>().target = Player.transform;
            escapePointSet = false;
        }
    }

    /// <summary>
    /// Returns the cosine of the angle between the two vectors; a zero vector normalizes to zero
    /// and gives 0.
    /// </summary>
    float DotProduct(Vector3 position1, Vector3 position2)
    {
        position1.Normalize();
        position2.Normalize();
        return Vector3.Dot(position1, position2);
    }

    /// <summary>
    /// Needs at least one object tagged EscapePoint, since the first entry seeds the search with
    /// its plain distance.
    /// </summary>
    Transform GetNearsetEscapePoint(Transform referencePosition)
    {
        float peasantXpos = referencePosition.position.x;
        float escapeXpos = escapePoints[0].transform.position.x;
        float peasantYpos = referencePosition.position.y;
        float escapeYpos = escapePoints[0].transform.position.y;
        float distance = Mathf.Sqrt((peasantXpos - escapeXpos) * (peasantXpos - escapeXpos) + (peasantYpos - escapeYpos) * (peasantYpos - escapeYpos));
        Transform closestEscapePoint = escapePoints[0].transform;
        foreach (GameObject escapePoint in escapePoints)
        {
            float escapeXpos2 = escapePoint.transform.position.x;
            float escapeYpos2 = escapePoint.transform.position.y;
            float distance2 = Mathf.Sqrt((peasantXpos - escapeXpos2) * (peasantXpos - escapeXpos2) + (peasantYpos - escapeYpos2) * (peasantYpos - escapeYpos2));
            // Move Peasants away from player
            Vector3 tmpPlayer = Player.transform.position - gameObject.transform.position;
            Vector3 tmpEscape = escapePoint.transform.position - gameObject.transform.position;
            // Scales each distance by the cosine between the directions to the player and to the
            // escape point, so points away from the player score negative and win. For example,
            // with two points 4 units off, one toward the player scores 4 and the opposite one
            // scores −4, so the opposite one is chosen.
            distance2 = DotProduct(tmpPlayer, tmpEscape) * distance2;
            if (distance2 < distance)
            {
                distance = distance2;
                closestEscapePoint = escapePoint.transform;
            }

        }
        return closestEscapePoint;
    }

    /// <summary>
    /// Raises the agent's maxSpeed by half for 0.5 seconds, then restores the value saved before
    /// the raise.
    /// </summary>
    IEnumerator IncreaseSpeed()
    {
        float speed = GetComponent<Pathfinding.AIPath>().maxSpeed;
        GetComponent<Pathfinding.AIPath>().maxSpeed *= 1.5f;
        yield return new WaitForSeconds(0.5f);
        GetComponent<Pathfinding.AIPath>().maxSpeed = speed;

        yield return null;
    }
}
