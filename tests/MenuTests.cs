/*
 * These tests drive the front end through the Play and Game helpers by booting, waiting simulated
 * seconds, pressing named buttons or feeding keys, and then checking the active scene name. Each
 * case starts over with Play.Start, which also wipes PlayerPrefs, so saved settings from one case
 * do not reach the next.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashScreensLeadToTheMainMenu()
    {
        Game.Boot();
        Assert.Equal("GuildhallSplash", Play.Scene);
        // The waits bracket the second splash: it is still showing 2.9 s after it appears and has
        // given way to the menu 0.2 s later.
        Game.Wait(3.1f);
        Assert.Equal("FlyingTrebuchetScreen", Play.Scene);
        Game.Wait(2.9f);
        Assert.Equal("FlyingTrebuchetScreen", Play.Scene);
        Game.Wait(0.2f);
        Assert.Equal("MainMenu", Play.Scene);
    }

    [Theory]
    [InlineData("MainMenu", "GoToLevleSelect", "LevelSelect")]
    [InlineData("MainMenu", "GoToCredits", "Credits")]
    [InlineData("MainMenu", "GoToControlsSplashScreen", "LoadingScene")]
    [InlineData("LevelSelect", "Level1", "LoadingScene")]
    [InlineData("LevelSelect", "GoToMenuScene", "MainMenu")]
    [InlineData("LevelSelect", "LoadLevel1", "Level3")]
    public void MenuButtonsLoadTheirScenesWithAClick(string menu, string button, string scene)
    {
        Play.Start(menu);
        // Clearing after the load leaves only the sounds caused by the press, which must be
        // exactly one MenuSelect.
        Engine.Sounds.Clear();
        Assert.True(Game.Press(button));
        Engine.Frame();
        Assert.Equal(scene, Play.Scene);
        Assert.Equal(new[] { "MenuSelect" }, Engine.Sounds);
    }

    [Fact]
    public void QuitButtonAndEscapeEndTheGameAndReturnStartsTheWorkingScene()
    {
        Play.Start("MainMenu");
        Game.Press("QuitGame");
        Assert.True(Application.quitRequested);
        Play.Start("MainMenu");
        // The key only takes effect once a frame runs and reads input, which is why each key is
        // followed by Engine.Frame.
        Input.SetKeyDown(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Application.quitRequested);
        Play.Start("MainMenu");
        Input.SetKeyDown(KeyCode.Return);
        Engine.Frame();
        Assert.Equal("Normelia_WorkingScene", Play.Scene);
    }
}
