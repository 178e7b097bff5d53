/*
 * Runs one level round. Awake caches the HUD and score-screen UI by object name, builds the enemy
 * list and freezes scaled time for a countdown that is measured in real time. Update then starts
 * play, counts down timeRemaining and recolors the timer. It ends the round when time runs out or
 * when eaten plus escaped dwarves reach m_perfectDwarfCount. EndGame swaps the HUD for the score
 * screen, dims the awards that were not earned and calls SaveProgress to write PlayerPrefs. Other
 * objects feed the round through AddTime, HandleDwarfEscape, AddEnemyTransformToList and
 * HandlePlayerSizeChange.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    private GameObject timer;
    private Text timeDisplay;
    private GameObject startTimeField;
    private GameObject startTimer;
    private Text startTimeDisplay;
    public float timeRemaining;
    /// <summary>
    /// Real-time moment, in seconds since startup, when the countdown ends; real time is used
    /// because Time.timeScale stays 0 until then.
    /// </summary>
    private float timeSinceLevelLoadAndCountdown;
    public float levelCountdownSeconds = 3.0f;
    /// <summary>
    /// An award needs strictly more dwarves eaten than its count: with bronze at 10, eating 11
    /// earns bronze. m_perfectDwarfCount is also treated as the level's total number of dwarves.
    /// </summary>
    public int m_bronzeDwarfCount;
    public int m_silverDwarfCount;
    public int m_goldDwarfCount;
    public int m_perfectDwarfCount;
    public int m_smallDwarfCount;
    public int m_bigDwarfCount;
    public int m_trebuchetCount;

    /// <summary>
    /// The arrow appears once this many dwarves or fewer are neither eaten nor escaped.
    /// </summary>
    public int dwarfRemainingArrowThreshold = 5;
    public GameObject dwarfRemainingArrowPrefab;
    public float dwarvesRemainingArrowRadius = 2.0f;
    /// <summary>
    /// Stays null until the arrow is first needed, then is created once from the prefab.
    /// </summary>
    private GameObject m_dwarfRemainingArrow;

    private GameObject hud;
    private GameObject dwarfCount;
    private Text dwarfCountDisplay;
    private GameObject bigDwarfCount;
    private Text bigDwarfCountDisplay;
    private GameObject trebuchetCount;
    private Text trebuchetCountDisplay;

    // Game Over Score Display Variables
    private PlayerSizeController m_playerSizeController;
    private GameObject scoreDisplay;
    private GameObject bronzeDwarf;
    private GameObject silverDwarf;
    private GameObject goldDwarf;
    private Image bronzeDwarfIcon;
    private Image silverDwarfIcon;
    private Image goldDwarfIcon;
    private GameObject completionText;
    private GameObject failureText;
    private GameObject perfectText;
    private GameObject retryButton;
    private GameObject failureRetryButton;
    private GameObject nextLevelButton;
    /// <summary>
    /// Raised by HandleDwarfEscape and added to the eaten count to decide whether every dwarf is
    /// accounted for.
    /// </summary>
    private int numDwarvesEscaped;
    private GameObject dwarvesEatenDisplay;
    private GameObject dwarvesEscapedDisplay;
    private Text dwarvesEatenDisplayText;
    private Text dwarvesEscapedDisplayText;

    // Hints
    private List<Transform> m_enemyTransforms;

    /// <summary>
    /// Set by EndGame; after that Update returns at once, so the round cannot end twice.
    /// </summary>
    private bool m_isGameOver;
    private bool m_hasGameStarted;

    void Awake()
    {
        // Each lookup expects the named object to exist. A missing one makes the following
        // GetComponent call throw; only the Player lookup is guarded.
        timer = GameObject.Find("Timer");
        timeDisplay = timer.GetComponent<Text>();

        startTimeField = GameObject.Find("StartTimeField");
        startTimer = GameObject.Find("StartTimer");
        startTimeDisplay = startTimer.GetComponent<Text>();

        dwarfCount = GameObject.Find("DwarfCount");
        dwarfCountDisplay = dwarfCount.GetComponent<Text>();

        bigDwarfCount = GameObject.Find("BigDwarfCount");
        bigDwarfCountDisplay = bigDwarfCount.GetComponent<Text>();

        trebuchetCount = GameObject.Find("TrebuchetCount");
        trebuchetCountDisplay = trebuchetCount.GetComponent<Text>();

        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
             m_playerSizeController = player.GetComponent<PlayerSizeController>();
        }

        hud = GameObject.Find("HUD");

        // Set up score display
        scoreDisplay = GameObject.FindGameObjectWithTag("ScoreDisplay");
        bronzeDwarf = scoreDisplay.transform.Find("BronzeDwarf").gameObject;
        silverDwarf = scoreDisplay.transform.Find("SilverDwarf").gameObject;
        goldDwarf = scoreDisplay.transform.Find("GoldDwarf").gameObject;
        bronzeDwarfIcon = bronzeDwarf.GetComponent<Image>();
        silverDwarfIcon = silverDwarf.GetComponent<Image>();
        goldDwarfIcon = goldDwarf.GetComponent<Image>();
        completionText = scoreDisplay.transform.Find("CompletionText").gameObject;
        failureText = scoreDisplay.transform.Find("FailureText").gameObject;
        perfectText = scoreDisplay.transform.Find("PerfectText").gameObject;
        retryButton = scoreDisplay.transform.Find("Retry").gameObject;
        failureRetryButton = scoreDisplay.transform.Find("FailureRetry").gameObject;
        nextLevelButton = scoreDisplay.transform.Find("NextLevel").gameObject;

        dwarvesEatenDisplay = scoreDisplay.transform.Find("DwarvesEatenDisplay").gameObject;
        dwarvesEscapedDisplay = scoreDisplay.transform.Find("DwarvesEscapedDisplay").gameObject;
        dwarvesEatenDisplayText = dwarvesEatenDisplay.GetComponent<Text>();
        dwarvesEscapedDisplayText = dwarvesEscapedDisplay.GetComponent<Text>();

        m_enemyTransforms = new List<Transform>();
        BuildListOfEnemies();


        // Hidden only after the tag lookup above, because FindGameObjectWithTag returns only
        // active objects.
        scoreDisplay.SetActive(false);

        // Shows the starting time before play begins; for example, 60 becomes "60.0s".
        timeDisplay.text = timeRemaining.ToString("0.0") + "s";
        timeSinceLevelLoadAndCountdown = Time.realtimeSinceStartup + levelCountdownSeconds;
        // Freezes scaled time so gameplay waits during the countdown; Update unfreezes it.
        Time.timeScale = 0.0f;
    }

    /// <summary>
    /// Adds the holders' direct children in a fixed order: west, east, north and south small
    /// dwarves, then BigDwarves, then Trebuchets. This order decides which enemy the arrow targets.
    /// A missing holder is skipped, but the Enemies object itself must exist.
    /// </summary>
    private void BuildListOfEnemies()
    {
        GameObject enemies = GameObject.Find("Enemies");

        Transform smallDwarfHolder = enemies.transform.Find("SmallDwarves");
        if (smallDwarfHolder != null)
        {
            AddAllChildrenToEnemyList(smallDwarfHolder.Find("DwarvesWest"));
            AddAllChildrenToEnemyList(smallDwarfHolder.Find("DwarvesEast"));
            AddAllChildrenToEnemyList(smallDwarfHolder.Find("DwarvesNorth"));
            AddAllChildrenToEnemyList(smallDwarfHolder.Find("DwarvesSouth"));
        }
        AddAllChildrenToEnemyList(enemies.transform.Find("BigDwarves"));
        AddAllChildrenToEnemyList(enemies.transform.Find("Trebuchets"));
    }

    /// <summary>
    /// Takes direct children only, not deeper descendants; a null parent adds nothing.
    /// </summary>
    private void AddAllChildrenToEnemyList(Transform parentTransform)
    {
        if (parentTransform != null)
        {
            for (int i = 0; i < parentTransform.childCount; i++)
            {
                m_enemyTransforms.Add(parentTransform.GetChild(i));
            }
        }
    }

    /// <summary>
    /// Appends enemies created after Awake, so they are targeted only after every earlier entry is
    /// gone.
    /// </summary>
    public void AddEnemyTransformToList(Transform enemyTransform)
    {
        m_enemyTransforms.Add(enemyTransform);
    }

    void Update()
    {
        if (m_isGameOver)
        {
            return;
        }

        // The counters refresh every frame, including during the countdown.
        dwarfCountDisplay.text = m_smallDwarfCount.ToString();
        bigDwarfCountDisplay.text = m_bigDwarfCount.ToString();
        trebuchetCountDisplay.text = m_trebuchetCount.ToString();

        if (!m_hasGameStarted && Time.realtimeSinceStartup > timeSinceLevelLoadAndCountdown)
        {
            Time.timeScale = 1.0f;
            startTimeField.SetActive(false);
            m_hasGameStarted = true;
        }

        if (m_hasGameStarted)
        {
            // deltaTime is scaled, so the round clock stops whenever timeScale is 0.
            timeRemaining -= Time.deltaTime;
            // Ends the round when all dwarves are accounted for; for example, with 20 dwarves, 15
            // eaten and 5 escaped make 20 >= 20. This needs the player's size controller found in
            // Awake.
            if (timeRemaining <= 0 || (m_playerSizeController.m_curNumDwarvesEaten + numDwarvesEscaped) >= m_perfectDwarfCount)
            {
                EndGame();
                return;
            }
            timeDisplay.text = timeRemaining.ToString("0.0") + "s";
            // The .05 margin matches the one-decimal display: a value such as 5.04 already reads
            // "5.0" and turns red.
            if (timeRemaining < 5.05f)
            {
                timeDisplay.color = Color.red;
            }
            else if (timeRemaining < 10.05f)
            {
                timeDisplay.color = Color.yellow;
            }
            else
            {
                timeDisplay.color = Color.white;
            }

            // Counts dwarves neither eaten nor escaped; for example, 20 − (14 + 2) = 4, which is ≤
            // 5, so the arrow is shown.
            if ( m_perfectDwarfCount - (m_playerSizeController.m_curNumDwarvesEaten + numDwarvesEscaped) <= dwarfRemainingArrowThreshold)
            {
                PointArrowTowardsRemainingDwarf();
            }
        }
        else
        {
            // Countdown until game round starts.
            float timeUntilStart = (timeSinceLevelLoadAndCountdown - Time.realtimeSinceStartup);
            // The "0" format rounds, so 2.6 shows "3"; below 0.5 it would read "0", so "GO!" is
            // shown instead.
            if (timeUntilStart > 0.5f)
            {
                startTimeDisplay.text = timeUntilStart.ToString("0");
            }
            else
            {
                startTimeDisplay.text = "GO!";
            }
        }
    }

    /// <summary>
    /// Places the arrow on a circle of radius dwarvesRemainingArrowRadius around the player, on the
    /// line toward the target, and turns its local right axis toward it. If no target is left, the
    /// arrow stays where it was.
    /// </summary>
    void PointArrowTowardsRemainingDwarf()
    {
        if (m_dwarfRemainingArrow == null)
        {
            // The first spawn lands at a random point within the radius; when a target exists it
            // is moved onto the circle just below.
            m_dwarfRemainingArrow = Instantiate(dwarfRemainingArrowPrefab, (Vector2)m_playerSizeController.transform.position + UnityEngine.Random.insideUnitCircle * dwarvesRemainingArrowRadius, Quaternion.identity);
        }
        Transform closestDwarf = FindNextEnemy();

        if (closestDwarf != null)
        {
            // Subtracts Vector3 positions and keeps only x and y in the Vector2.
            Vector2 dwarfPointer = closestDwarf.position - m_playerSizeController.transform.position;
            dwarfPointer.Normalize();

            m_dwarfRemainingArrow.transform.position = ((Vector2)m_playerSizeController.transform.position + dwarvesRemainingArrowRadius * dwarfPointer);
            m_dwarfRemainingArrow.transform.right = dwarfPointer;
        }
    }

    /// <summary>
    /// Returns the first entry in list order that is not null, not the nearest one. Destroyed Unity
    /// objects compare equal to null, so removed enemies are skipped while they stay in the list.
    /// </summary>
    Transform FindNextEnemy()
    {
        foreach (Transform enemyTransform in m_enemyTransforms)
        {
            if (enemyTransform !=null)
            {
                return enemyTransform;
            }
        }
        return null;
    }

    /// <summary>
    /// Changes only the stored total; the next Update counts down from the new value.
    /// </summary>
    public void AddTime(float bonusSeconds)
    {
        timeRemaining += bonusSeconds;
    }

    void EndGame()
    {
        m_isGameOver = true;
        timeDisplay.text = "Time: 0.0s";
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            // Destroy takes effect at the end of the frame, so the reads of m_playerSizeController
            // below still run.
            Destroy(player);
        }

        // Display number of dwarves eaten and escaped in game over HUD
        dwarvesEatenDisplayText.text = "Dwarves Eaten: " + m_playerSizeController.m_curNumDwarvesEaten;
        // Counts every uneaten dwarf as escaped, including any left when time ran out; for
        // example, 20 − 14 = 6.
        dwarvesEscapedDisplayText.text = "Dwarves Escaped: " + (m_perfectDwarfCount - m_playerSizeController.m_curNumDwarvesEaten);


        // change HUD
        hud.SetActive(false);
        scoreDisplay.SetActive(true);

        // Change score display depending on the player's score.
        Color dimmedColor = Color.black;
        // Black at 0.8 alpha is the tint used to dim award icons that were not earned.
        dimmedColor.a = 0.8f;

        // Example with bronze 10, silver 15 and gold 18: eating 16 dims only gold, 12 dims gold
        // and silver, and 10 dims all three and shows failure. Between 19 and the perfect count,
        // every icon stays lit.
        if (m_playerSizeController.m_curNumDwarvesEaten == m_perfectDwarfCount)
        {
            // Display screen says "Congrats, you ate Perfectly!"
            completionText.SetActive(false);
            failureText.SetActive(false);
            perfectText.SetActive(true);
        }
        else if (m_playerSizeController.m_curNumDwarvesEaten <= m_goldDwarfCount)
        {
            // Show all earned dwarf awards
            if (m_playerSizeController.m_curNumDwarvesEaten > m_silverDwarfCount)
            {
                goldDwarfIcon.color = dimmedColor;
            }
            else if (m_playerSizeController.m_curNumDwarvesEaten > m_bronzeDwarfCount)
            {
                goldDwarfIcon.color = dimmedColor;
                silverDwarfIcon.color = dimmedColor;
            }
            else
            {
                goldDwarfIcon.color = dimmedColor;
                silverDwarfIcon.color = dimmedColor;
                bronzeDwarfIcon.color = dimmedColor;

                // Display screen says "Sorry, try again"
                completionText.SetActive(false);
                failureText.SetActive(true);
                perfectText.SetActive(false);

                // Swaps in the failure retry button only if this level's build index is beyond the
                // furthest level completed. A level that was already cleared keeps its normal
                // buttons.
                int latestLevelBuildIndexCompleted = PlayerPrefs.GetInt("LatestLevelCompleted", 0);
                Scene currentScene = SceneManager.GetActiveScene();
                int currentSceneBuildIndex = currentScene.buildIndex;
                if (latestLevelBuildIndexCompleted < currentSceneBuildIndex)
                {
                    retryButton.SetActive(false);
                    nextLevelButton.SetActive(false);
                    failureRetryButton.SetActive(true);
                }                
            }
        }

        // Runs after the screen is set up, using the same eaten count.
        SaveProgress();
    }

    /// <summary>
    /// Saves a per-scene high score. It returns after saving when the eaten count is at or below
    /// bronze, so a failed round never advances progress.
    /// </summary>
    void SaveProgress()
    {
        Scene currentScene = SceneManager.GetActiveScene();
        
        // save current highscore if higher
        string highscoreString = currentScene.name + "HighScore";
        if (PlayerPrefs.GetInt(highscoreString, 0) < m_playerSizeController.m_curNumDwarvesEaten)
        {
            PlayerPrefs.SetInt(highscoreString, m_playerSizeController.m_curNumDwarvesEaten);
        }

        // only save in the furthest level in case a player wants to play in a different order for some reason...
        if (m_playerSizeController.m_curNumDwarvesEaten <= m_bronzeDwarfCount)
        {
            PlayerPrefs.Save();
            return; // exit early if bronze count not passed
        }

        string latestLevelCompletedString = "LatestLevelCompleted";

        // Only raises the furthest completed level, never lowers it.
        if (PlayerPrefs.GetInt(latestLevelCompletedString, 0) < currentScene.buildIndex)
        {
            PlayerPrefs.SetInt(latestLevelCompletedString, currentScene.buildIndex);
        }

        // cache the dwarvesEarned so it doesn't downgrade
        string dwarvesEarnedString = currentScene.name + "DwarvesEarned";
        // Stores the best award for this scene on a scale of 0 to 4. Each branch writes only when
        // the stored value is lower, so replaying with a worse result never downgrades it.
        int dwarvesEarned = PlayerPrefs.GetInt(dwarvesEarnedString, 0);

        if (m_playerSizeController.m_curNumDwarvesEaten == m_perfectDwarfCount && dwarvesEarned < 4)
        {
            PlayerPrefs.SetInt(dwarvesEarnedString, 4);
        }
        else if (m_playerSizeController.m_curNumDwarvesEaten > m_goldDwarfCount && dwarvesEarned < 3)
        {
            PlayerPrefs.SetInt(dwarvesEarnedString, 3);
        }
        else if (m_playerSizeController.m_curNumDwarvesEaten > m_silverDwarfCount && dwarvesEarned < 2)
        {
            PlayerPrefs.SetInt(dwarvesEarnedString, 2);
        }
        else if (m_playerSizeController.m_curNumDwarvesEaten > m_bronzeDwarfCount && dwarvesEarned < 1)
        {
            PlayerPrefs.SetInt(dwarvesEarnedString, 1);
        }

        PlayerPrefs.Save();
    }

    public void HandlePlayerSizeChange(SizeCategory sizeCategory)
    {
        UpdateEnemiesOnPlayerSizeChanged(sizeCategory);
    }

    public void HandleDwarfEscape()
    {
        ++numDwarvesEscaped;
    }

    /// <summary>
    /// Tints the outline material of every SizeCategoryComponent's sprites by comparing the
    /// player's size category with the enemy's.
    /// </summary>
    private void UpdateEnemiesOnPlayerSizeChanged(SizeCategory playerSizeCategory)
    {
        // Find all Size category components in the scene and change line outline of all if player's size and size  enemy is greater, color with green, otherwise color with red.
        SizeCategoryComponent[] sizeCategoryComponents = FindObjectsOfType<SizeCategoryComponent>();
        foreach (SizeCategoryComponent sizeCategoryComponent in sizeCategoryComponents)
        {
            GameObject enemyGameObject = sizeCategoryComponent.gameObject;
            SpriteRenderer[] spriteRenderers = enemyGameObject.GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer spriteRenderer in spriteRenderers)
            {
                if (spriteRenderer == null)
                {
                    continue;
                }

                // Only materials with a _Thickness property are recolored. Reading .material gives
                // each renderer its own material instance.
                if (spriteRenderer.material.HasProperty("_Thickness"))
                {
                    // Uses the enum's numeric order: green if the player is at least the enemy's
                    // size, otherwise red.
                    if (playerSizeCategory >= sizeCategoryComponent.currentSizeCategory)
                    {
                        spriteRenderer.material.SetColor("_Color", Color.green);
                    }
                    else
                    {
                        spriteRenderer.material.SetColor("_Color", Color.red);
                    }
                }
            }
        }
    }
}
