using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void CountdownStopsTimeThenTheTimerRunsOutIntoFailure()
    {
        Play.Start("Level1");
        // The countdown runs with time stopped, so the level timer cannot move until it ends.
        Assert.Equal(0.0f, Time.timeScale);
        Assert.Equal("3", Play.Text("StartTimer"));
        Game.Wait(1.0f);
        Assert.Equal("2", Play.Text("StartTimer"));
        Game.Wait(1.0f);
        Assert.Equal("1", Play.Text("StartTimer"));
        Game.Wait(0.6f);
        Assert.Equal("GO!", Play.Text("StartTimer"));
        // At 2.6 seconds the timer still reads 60.0s because timeScale is still 0.
        Assert.Equal("60.0s", Play.Text("Timer"));
        Game.Wait(1.0f);
        Assert.Equal(1.0f, Time.timeScale);
        // Time resumes when the countdown ends at 3 seconds: 3.6 waited leaves 0.6 of play, and 60
        // - 0.6 = 59.4.
        Assert.Equal("59.4s", Play.Text("Timer"));
        Assert.Equal("8", Play.Text("DwarfCount"));

        // Jumping to 9 seconds reaches the warning range: 8.9 left shows yellow, and 4.4 left
        // shows red.
        Play.Find<GameManager>("GameManager").timeRemaining = 9.0f;
        Game.Wait(0.1f);
        Assert.Equal(Color.yellow, Play.Find<Text>("Timer").color);
        Game.Wait(4.5f);
        Assert.Equal(Color.red, Play.Find<Text>("Timer").color);
        Game.Wait(5.0f);
        Assert.Null(GameObject.Find("Player"));
        Assert.Null(GameObject.Find("HUD"));
        Assert.Equal("Sorry, try again", Play.Text("FailureText"));
        Assert.NotNull(GameObject.Find("FailureRetry"));
        Assert.Null(GameObject.Find("NextLevel"));
        Assert.Equal("Dwarves Eaten: 0", Play.Text("DwarvesEatenDisplay"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level1HighScore"));
        // The -1 default tells an unset key apart from a stored 0. A failed round must not record
        // completion.
        Assert.Equal(-1, PlayerPrefs.GetInt("LatestLevelCompleted", -1));

        Game.Press("FailureRetry");
        Game.Wait(0.1f);
        Assert.Equal("8", Play.Text("DwarfCount"));
    }

    [Fact]
    public void EatingEveryDwarfIsAPerfectRoundThatUnlocksTheNextLevel()
    {
        Round.Start();
        Round.EatEverything();
        Assert.NotNull(GameObject.Find("DwarfRemainingArrow(Clone)"));
        Assert.Equal("Congrats, you ate perfectly!", Play.Text("PerfectText"));
        // A perfect round shows PerfectText in place of CompletionText.
        Assert.Null(GameObject.Find("CompletionText"));
        Assert.Equal("Dwarves Eaten: 13", Play.Text("DwarvesEatenDisplay"));
        Assert.Equal(13, PlayerPrefs.GetInt("Level1HighScore"));
        Assert.Equal(4, PlayerPrefs.GetInt("Level1DwarvesEarned"));
        Assert.Equal(7, PlayerPrefs.GetInt("LatestLevelCompleted"));
        // Checks that the value also reached the prefs file, not only memory.
        Assert.Contains("LatestLevelCompleted=7", File.ReadAllLines("PlayerPrefs.txt"));

        Play.Load("LevelSelect");
        Assert.True(Play.Find<Button>("Level2").interactable);
        Assert.False(Play.Find<Button>("Level3").interactable);
    }

    [Fact]
    public void AwardsAreDimmedAboveTheDwarvesEaten()
    {
        GameObject player = Round.Start();
        GameManager gameManager = Play.Find<GameManager>("GameManager");
        // Eating exactly the silver count earns bronze only. The higher awards dim to alpha 0.8
        // and one dwarf is recorded.
        player.GetComponent<PlayerSizeController>().m_curNumDwarvesEaten = gameManager.m_silverDwarfCount;
        // Leaves a sliver of time so the round ends within the next 0.1 second wait.
        gameManager.timeRemaining = 0.01f;
        Game.Wait(0.1f);
        Assert.Equal(0.8f, Play.Find<Image>("GoldDwarf").color.a);
        Assert.Equal(0.8f, Play.Find<Image>("SilverDwarf").color.a);
        Assert.Equal(1.0f, Play.Find<Image>("BronzeDwarf").color.a);
        Assert.Equal("Level complete!", Play.Text("CompletionText"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level1DwarvesEarned"));

        player = Round.Start();
        gameManager = Play.Find<GameManager>("GameManager");
        // Reaching exactly the bronze count still ends in failure.
        player.GetComponent<PlayerSizeController>().m_curNumDwarvesEaten = gameManager.m_bronzeDwarfCount;
        gameManager.timeRemaining = 0.01f;
        Game.Wait(0.1f);
        Assert.Equal("Sorry, try again", Play.Text("FailureText"));
        Assert.Equal(-1, PlayerPrefs.GetInt("LatestLevelCompleted", -1));
    }

    [Fact]
    public void TouchSwipeMouseAndKeyboardEachMoveTheCat()
    {
        GameObject player = Round.Start();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Input.SetTouch(TouchPhase.Stationary, new Vector2(Camera.ScreenWidth, Camera.ScreenHeight / 2));
        Game.Wait(0.2f);
        Assert.True(body.velocity.x > 9.0f && player.transform.position.x > 1.0f);
        // Ends the touch before the next round starts.
        Input.SetTouch(TouchPhase.Ended, Vector2.zero);
        Game.Wait(0.1f);

        player = Round.Start();
        body = player.GetComponent<Rigidbody2D>();
        // Tap-and-hold is turned off so only the swipe controller reacts.
        player.GetComponent<PlayerControllerTapAndHold>().enabled = false;
        player.AddComponent<PlayerControllerSwipe>();
        Game.Wait(0.1f);
        Input.SetTouch(TouchPhase.Began, new Vector2(Camera.ScreenWidth / 2, Camera.ScreenHeight / 2));
        Game.Wait(0.1f);
        // A 50 pixel drag downward should send the cat down.
        Input.SetTouch(TouchPhase.Moved, new Vector2(Camera.ScreenWidth / 2, Camera.ScreenHeight / 2 - 50.0f));
        Game.Wait(0.2f);
        Assert.True(body.velocity.y < 0.0f && player.transform.position.y < -1.0f);
        // The swipe motion must come to rest within about a second.
        Game.Wait(0.9f);
        Assert.Equal(0.0f, body.velocity.magnitude);
        Input.SetTouch(TouchPhase.Ended, Vector2.zero);

        player.GetComponent<PlayerControllerSwipe>().enabled = false;
        player.AddComponent<PlayerControllerMouseSwipe>();
        Game.Wait(0.1f);
        Input.SetMouse(new Vector3(Camera.ScreenWidth / 2, Camera.ScreenHeight / 2, 0.0f), true);
        Game.Wait(0.1f);
        Input.SetMouse(new Vector3(0.0f, Camera.ScreenHeight / 2, 0.0f), false);
        Game.Wait(0.2f);
        Assert.True(body.velocity.x < 0.0f && player.transform.position.x < -1.0f);

        player = Round.Start("Normelia_WorkingScene");
        Input.SetAxis("Vertical", 1.0f);
        Game.Wait(1.0f);
        Input.SetAxis("Vertical", 0.0f);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 5.0f && player.transform.position.y > 2.0f);
    }

    [Fact]
    public void PauseStopsTheTimerUntilResumedAndRestartReloads()
    {
        Round.Start();
        Game.Press("PauseGame");
        string shown = Play.Text("Timer");
        Game.Wait(1.0f);
        Assert.Equal(shown, Play.Text("Timer"));
        Assert.NotNull(GameObject.Find("PausePanel"));
        Game.Press("ResumeGame");
        Game.Wait(1.0f);
        Assert.NotEqual(shown, Play.Text("Timer"));
        Assert.Null(GameObject.Find("PausePanel"));
        Play.Find<GameManager>("GameManager").timeRemaining = 5.0f;
        Game.Press("PauseGame");
        Game.Press("RestartGame");
        Game.Wait(0.1f);
        Assert.Equal("60.0s", Play.Text("Timer"));
        Game.Press("PauseGame");
        Game.Press("Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LevelExitLeadsToTheMenuOnlyOnceNoDwarvesRemain()
    {
        GameObject player = Round.Start();
        GameObject exit = GameObject.Find("LevelExit");
        // The exit does nothing while dwarves remain.
        Round.Touch(exit);
        Assert.Equal("Level1", Play.Scene);
        Round.Touch(GameObject.Find("GameManager"));
        player.GetComponent<PlayerSizeController>().m_numDwarvesRemaining = 0;
        Round.Touch(exit);
        Assert.Equal("MainMenu", Play.Scene);
    }

    [Fact]
    public void EatingADwarfScoresAndEnoughOfThemGrowTheCat()
    {
        GameObject player = Round.Start();
        GameManager gameManager = Play.Find<GameManager>("GameManager");
        Material bigDwarfOutline = GameObject.Find("BigDwarf").GetComponentInChildren<SpriteRenderer>().material;
        Assert.Equal(Color.red, bigDwarfOutline.GetColor("_Color"));
        // Cleared so the assert sees only the sounds from this bite.
        Engine.Sounds.Clear();
        float timeRemaining = gameManager.timeRemaining;
        Transform west = GameObject.Find("DwarvesWest").transform;
        Round.Touch(west.GetChild(0).gameObject);
        Assert.Equal("7", Play.Text("DwarfCount"));
        // One bite adds 2 seconds while Touch's 0.1 second wait runs down, compared to 2 decimals.
        Assert.Equal(timeRemaining + 2.0f - 0.1f, gameManager.timeRemaining, 2);
        Assert.Equal("+2s", Play.Text("DwarfScore(Clone)"));
        Assert.NotNull(GameObject.Find("DeathEffect(Clone)"));
        Assert.NotNull(GameObject.Find("DeathHat(Clone)"));
        Assert.NotNull(GameObject.Find("IdleEatFace"));
        Assert.Equal(1.05f, player.transform.localScale.x, 3);
        Assert.Equal(new[] { "EnemyEat" }, Engine.Sounds);

        Round.Touch(west.GetChild(0).gameObject);
        Round.Touch(GameObject.Find("DwarvesEast").transform.GetChild(0).gameObject);
        // The third bite reaches Small, and the fourth reaches Medium at scale 1.7.
        Assert.Equal(SizeCategory.Small, player.GetComponent<SizeCategoryComponent>().currentSizeCategory);
        Round.Touch(GameObject.Find("DwarvesEast").transform.GetChild(0).gameObject);
        Assert.Equal(SizeCategory.Medium, player.GetComponent<SizeCategoryComponent>().currentSizeCategory);
        Assert.Equal(1.7f, player.transform.localScale.x, 3);
        Assert.Contains("SizeChange", Engine.Sounds);
        Assert.NotNull(GameObject.Find("SizeGrowthEffect"));
        // The big dwarf's outline turns from red to green once the cat reaches Medium.
        Assert.Equal(Color.green, bigDwarfOutline.GetColor("_Color"));
        Game.Wait(3.0f);
        Assert.Null(GameObject.Find("SizeGrowthEffect"));
        Assert.Null(GameObject.Find("DeathEffect(Clone)"));
    }
}
