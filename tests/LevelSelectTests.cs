using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests
{
    [Fact]
    public void LoadingScreenAnimatesThenLoadsTheChosenScene()
    {
        Play.Start("MainMenu");
        // Must be set before LoadingScene loads, because the loading screen reads it to choose
        // where to go next.
        SceneSwitchInfo.m_sceneToLoad = "Credits";
        Play.Load("LoadingScene");
        List<string> shown = new List<string> { Play.Text("LoadingText") };
        while (Play.Scene == "LoadingScene")
        {
            // Records each distinct text only once, so the list holds the animation order rather
            // than one entry per frame.
            if (Play.Text("LoadingText") != shown[shown.Count - 1])
            {
                shown.Add(Play.Text("LoadingText"));
            }
            Engine.Frame();
        }
        Assert.Equal(new[] { "Loading", "Loading.", "Loading..", "Loading..." }, shown.GetRange(0, 4));
        Assert.Equal("Credits", Play.Scene);
    }

    [Fact]
    public void LevelSelectShowsSavedProgressAndResetsIt()
    {
        Play.Start("MainMenu");
        // With 8 stored, Level3 is unlocked and Level4 stays locked. LevelTests shows 7 unlocking
        // only Level2.
        PlayerPrefs.SetInt("LatestLevelCompleted", 8);
        PlayerPrefs.SetInt("Level1DwarvesEarned", 4);
        PlayerPrefs.SetInt("Level2HighScore", 7);
        PlayerPrefs.SetInt("Level2DwarvesEarned", 2);
        Play.Load("LevelSelect");
        Assert.True(Play.Find<Button>("Level3").interactable);
        Assert.False(Play.Find<Button>("Level4").interactable);
        Assert.False(Game.Press("Level4"));
        Transform level1 = GameObject.Find("Level1").transform;
        Transform level2 = GameObject.Find("Level2").transform;
        Assert.Equal("    Perfect!", level1.Find("HighScore").GetComponent<Text>().text);
        Assert.Equal("High Score: 7", level2.Find("HighScore").GetComponent<Text>().text);
        Assert.Equal(1.0f, level1.Find("DwarfProgress").Find("GoldDwarf").GetComponent<Image>().color.r);
        // Two dwarves earned dims gold to alpha 0.8 while silver stays opaque.
        Assert.Equal(0.8f, level2.Find("DwarfProgress").Find("GoldDwarf").GetComponent<Image>().color.a);
        Assert.Equal(1.0f, level2.Find("DwarfProgress").Find("SilverDwarf").GetComponent<Image>().color.a);

        Game.Press("ShowResetProgressWindow");
        Assert.True(GameObject.Find("ResetConfirmationWindow").activeSelf);
        Game.Press("CancelResetProgress");
        // GameObject.Find skips inactive objects, so null means the window was hidden.
        Assert.Null(GameObject.Find("ResetConfirmationWindow"));
        Assert.Equal(7, PlayerPrefs.GetInt("Level2HighScore"));

        Game.Press("ShowResetProgressWindow");
        Game.Press("ResetProgress");
        Engine.Frame();
        Engine.Frame();
        Assert.Equal("LevelSelect", Play.Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("Level2HighScore"));
        Assert.False(Play.Find<Button>("Level2").interactable);
    }
}
