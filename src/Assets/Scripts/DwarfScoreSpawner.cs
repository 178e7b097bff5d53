using UnityEngine;
using UnityEngine.UI;

public class DwarfScoreSpawner : MonoBehaviour
{
    public GameObject m_dwarfScorePrefab;

    /// <summary>
    /// Converts the world position to screen pixels and parents the label under this transform.
    /// </summary>
    public void SpawnDwarfScore(float score, Vector2 position)
    {
        // spawn dwarf score prefab in screen space
        GameObject dwarfScore = Instantiate(m_dwarfScorePrefab, 
            (Vector2)Camera.main.WorldToScreenPoint(position), 
            Quaternion.identity, 
            transform);

        // get text component and set its value
        Text dwarfScoreText = dwarfScore.GetComponent<Text>();
        // A score of 5 shows "+5s"; 2.5 shows "+2.5s".
        dwarfScoreText.text = "+" + score.ToString() + "s";
    }
}
