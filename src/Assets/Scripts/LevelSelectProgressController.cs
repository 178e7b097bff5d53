/*
 * Builds the level-select screen from PlayerPrefs. Start gathers six buttons named Level1 to
 * Level6, locks them by the saved latest-level value, writes each saved high score, then dims
 * award icons by the saved dwarf count. Per-level keys are the button's name plus a suffix, such
 * as "Level2HighScore". The reset buttons show or hide a confirmation window, and confirming wipes
 * the saved data and reloads this scene so Start rebuilds the display.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectProgressController : MonoBehaviour
{
    private readonly string latestLevelCompleted = "LatestLevelCompleted";
    private readonly string dwarvesEarnedString = "DwarvesEarned";
    private readonly string highScoreString = "HighScore";

    public GameObject m_resetConfirmationWindow;
    private GameObject m_level1;
    private GameObject m_level2;
    private GameObject m_level3;
    private GameObject m_level4;
    private GameObject m_level5;
    private GameObject m_level6;

    /// <summary>
    /// Holds the same six objects as the fields above, in level order, for the loops below.
    /// </summary>
    GameObject[] m_levelButtons;

    void Start()
    {
        m_levelButtons = new GameObject[6];

        m_level1 = GameObject.Find("Level1");
        m_levelButtons[0] = m_level1;
        m_level2 = GameObject.Find("Level2");
        m_levelButtons[1] = m_level2;
        m_level3 = GameObject.Find("Level3");
        m_levelButtons[2] = m_level3;
        m_level4 = GameObject.Find("Level4");
        m_levelButtons[3] = m_level4;
        m_level5 = GameObject.Find("Level5");
        m_levelButtons[4] = m_level5;
        m_level6 = GameObject.Find("Level6");
        m_levelButtons[5] = m_level6;

        // UpdateHighScores must run before UpdateDwarfDisplay, because a four-dwarf level's
        // "Perfect!" text overwrites the score written into the same HighScore child.
        LockLevels();
        UpdateHighScores();
        UpdateDwarfDisplay();
    }

    /// <summary>
    /// Lock Levels Depending on Player's levelsCompleted
    /// </summary>
    private void LockLevels()
    {
        // With nothing saved the value is 6, which locks Level2 through Level6. A stored 8 leaves
        // Level1 to Level3 playable and locks Level4 to Level6, and 11 or more unlocks all six.
        // Level1 is never locked here.
        int levelsCompleted = PlayerPrefs.GetInt(latestLevelCompleted, 6);
        if (levelsCompleted < 11)
        {
            m_level6.GetComponent<Button>().interactable = false;
        }

        if (levelsCompleted < 10)
        {
            m_level5.GetComponent<Button>().interactable = false;
        }

        if (levelsCompleted < 9)
        {
            m_level4.GetComponent<Button>().interactable = false;
        }

        if (levelsCompleted < 8)
        {
            m_level3.GetComponent<Button>().interactable = false;
        }

        if (levelsCompleted < 7)
        {
            m_level2.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Iterate over levels and update the UI depending on the player's saved progress.
    /// </summary>
    private void UpdateDwarfDisplay()
    {
        foreach (GameObject levelButton in m_levelButtons)
        {
            // A missing key gives 0, so all three icons on that level are dimmed.
            int dwarvesEarned = PlayerPrefs.GetInt(levelButton.name + dwarvesEarnedString, 0);
            UpdateLevelButtonUI(levelButton, dwarvesEarned);
        }
    }

    /// <summary>
    /// Iterate over levels and update the UI depending on the player's saved scores.
    /// </summary>
    private void UpdateHighScores()
    {
        foreach (GameObject levelButton in m_levelButtons)
        {
            string levelString = levelButton.name + highScoreString;
            Transform highScoreTransform = levelButton.transform.Find("HighScore");
            if (highScoreTransform != null)
            {
                // A level with no saved score shows "High Score: 0"; buttons without a HighScore
                // child are skipped.
                highScoreTransform.GetComponent<Text>().text = "High Score: " + PlayerPrefs.GetInt(levelString, 0);
            }
        }
    }

    /// <summary>
    /// Update UI depending on the number of awards earned.
    /// </summary>
    /// <param name="levelButton">Button UI Transform</param>
    /// <param name="dwarvesEarned">Number of dwarves the player has earned on the level</param>
    private void UpdateLevelButtonUI(GameObject levelButton, int dwarvesEarned)
    {
        Color dimmedColor = Color.black;
        // Black at 80% opacity darkens an unearned award icon.
        dimmedColor.a = 0.8f;

        // Each button needs a DwarfProgress child with GoldDwarf, SilverDwarf and BronzeDwarf
        // image children, plus the HighScore text child.
        GameObject dwarfProgress = levelButton.transform.Find("DwarfProgress").gameObject; // child of LevelN button
        if (dwarvesEarned >= 4)
        {
            levelButton.transform.Find("HighScore").GetComponent<Text>().text = "    Perfect!";
        }

        // GOLD
        if (dwarvesEarned < 3)
        {
            // Icons are only ever dimmed here, never restored. With 2 dwarves earned, gold is
            // dimmed while silver and bronze keep their color; with 0, all three are dimmed.
            GameObject goldDwarfIcon = dwarfProgress.transform.Find("GoldDwarf").gameObject;
            Image goldImage = goldDwarfIcon.GetComponent<Image>();
            goldImage.color = dimmedColor;
        }

        // SILVER
        if (dwarvesEarned < 2)
        {
            GameObject silverDwarfIcon = dwarfProgress.transform.Find("SilverDwarf").gameObject;
            Image silverImage = silverDwarfIcon.GetComponent<Image>();
            silverImage.color = dimmedColor;
        }

        // BRONZE
        if (dwarvesEarned < 1)
        {
            GameObject bronzeDwarfIcon = dwarfProgress.transform.Find("BronzeDwarf").gameObject;
            Image bronzeImage = bronzeDwarfIcon.GetComponent<Image>();
            bronzeImage.color = dimmedColor;
        }
    }

    /// <summary>
    /// Pop-up confirmation window to reset progress
    /// </summary>
    public void ShowResetProgressWindow()
    {
        m_resetConfirmationWindow.SetActive(true);
    }

    /// <summary>
    /// Reset all player data
    /// </summary>
    public void ResetProgress()
    {
        // Deletes every PlayerPrefs key, not only the ones this class reads, and Save writes the
        // change to disk at once.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();

        // Reloading rebuilds the screen from the empty prefs, which locks Level2 to Level6 again.
        SceneManager.LoadScene("LevelSelect");
    }

    /// <summary>
    /// Do not reset progress, hide reset window.
    /// </summary>
    public void CancelResetProgress()
    {
        m_resetConfirmationWindow.SetActive(false);
    }
}
