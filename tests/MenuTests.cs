using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashScreensLeadToTheMainMenu()
    {
        Game.Boot();
        Assert.Equal("GuildhallSplash", Play.Scene);
        Game.Wait(3.1f);
        Assert.Equal("FlyingTrebuchetScreen", Play.Scene);
        Game.Wait(2.9f);
        Assert.Equal("FlyingTrebuchetScreen", Play.Scene);
        Game.Wait(0.2f);
        Assert.Equal("MainMenu", Play.Scene);
    }

    [Theory]
    [InlineData("GoToLevleSelect", "LevelSelect")]
    [InlineData("GoToCredits", "Credits")]
    [InlineData("GoToControlsSplashScreen", "LoadingScene")]
    public void MainMenuButtonsLoadTheirScenesWithAClick(string button, string scene)
    {
        Play.Start("MainMenu");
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
        Input.SetKeyDown(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Application.quitRequested);
        Play.Start("MainMenu");
        Input.SetKeyDown(KeyCode.Return);
        Engine.Frame();
        Assert.Equal("Normelia_WorkingScene", Play.Scene);
    }
}
