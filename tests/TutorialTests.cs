/*
 * These tests walk through the tutorial with timed waits and simulated touches, checking which
 * prompt texts and enemies exist at each stage. They also follow the music handover from menu to
 * level and back. Listen samples the Music-tagged sources every frame, records each change of the
 * source that is playing, and fails if two play at once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void TutorialShowsMoveEatGrowThenLeadsToLevel1()
    {
        Play.Start("MainMenu");
        Game.Press("GoToControlsSplashScreen");
        Game.Wait(1.2f);
        Assert.Equal("TouchAndHoldScene", Play.Scene);
        Assert.Equal("Touch and hold to move", Play.Text("MoveText"));
        Assert.Null(GameObject.Find("EatText"));
        Assert.Null(GameObject.FindGameObjectWithTag("Enemy"));
        Game.Wait(3.1f);
        // The touch is held at the top centre of the screen, at half the width and full height.
        Input.SetTouch(TouchPhase.Stationary, new Vector2(Camera.ScreenWidth / 2, Camera.ScreenHeight));
        Game.Wait(0.1f);
        Assert.Null(GameObject.Find("MoveText"));
        Assert.Equal("Eat the dwarf", Play.Text("EatText"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("Enemy"));
        Game.Wait(0.5f);
        // No frame passes between the release and the asserts, so they see the state left by the
        // 0.5 s wait.
        Input.SetTouch(TouchPhase.Ended, new Vector2(Camera.ScreenWidth / 2, Camera.ScreenHeight / 2));
        Assert.Equal("0", Play.Text("DwarfCount"));
        Assert.Null(GameObject.Find("EatText"));
        Assert.Equal("Eat dwarves to grow", Play.Text("GrowText"));
        // Together these waits pin the switch: 1.5 s after the release the game is still in the
        // tutorial, and by 2.1 s it is loading with Level1 queued.
        Game.Wait(1.5f);
        Assert.Equal("TouchAndHoldScene", Play.Scene);
        Game.Wait(0.6f);
        Assert.Equal("LoadingScene", Play.Scene);
        Assert.Equal("Level1", SceneSwitchInfo.m_sceneToLoad);
    }

    [Fact]
    public void MenuMusicHandsOverThroughTheBridgeToTheLevelMusicWhichLastsUntilTheMenu()
    {
        Play.Start("MainMenu");
        Game.Wait(0.5f);
        Play.Load("LevelSelect");
        Play.Load("Level1");
        Assert.Equal(new[] { "MenuMusic", "MusicBridge(Clone)", "LevelMusic(Clone)" }, Listen(8.0f));
        Game.Press("PauseGame");
        Game.Press("RestartGame");
        // Listen records only changes within one call, so this shows that the level music is the
        // only music heard after the restart.
        Assert.Equal(new[] { "LevelMusic(Clone)" }, Listen(1.0f));
        Play.Load("MainMenu");
        // After returning to the menu, the level music is heard first and then the menu music
        // takes over within 4.5 s, leaving one Music object.
        Assert.Equal(new[] { "LevelMusic(Clone)", "MenuMusic" }, Listen(4.5f));
        Assert.Single(GameObject.FindGameObjectsWithTag("Music"));
        AudioManager audioManager = Object.FindObjectOfType<AudioManager>();
        audioManager.PlaySound(Object.FindObjectOfType<MenuSound>().menuSelectSound, true);
        Game.Wait(0.5f);
        Assert.True(audioManager.GetComponent<AudioSource>().isPlaying);
    }

    /// <summary>
    /// Game.Frames turns seconds into a frame count. Silent frames and repeats are skipped, so A,
    /// A, B gives [A, B] and A, silence, A gives [A].
    /// </summary>
    private static List<string> Listen(float seconds)
    {
        List<string> heard = new List<string>();
        for (int frame = 0; frame < Game.Frames(seconds); frame++)
        {
            Engine.Frame();
            AudioSource[] playing = GameObject.FindGameObjectsWithTag("Music").Select(m => m.GetComponent<AudioSource>()).Where(s => s.isPlaying).ToArray();
            Assert.True(playing.Length <= 1);
            if (playing.Length == 1 && (heard.Count == 0 || heard[heard.Count - 1] != playing[0].name))
            {
                heard.Add(playing[0].name);
            }
        }
        return heard;
    }
}
