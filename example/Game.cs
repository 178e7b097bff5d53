/*
 * Builds every scene of the game in code and gives the console host the means to drive it. Boot
 * pairs each name in BuildList with a builder delegate and hands both to Engine.Boot. The builders
 * create objects with Make, attach components with Add and wire clicks with Button, so each
 * button's name and the order of its listeners are fixed here. Frames and Wait turn seconds into
 * engine frames, and Press fires a named button's listeners as a click would.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Game
{
    /// <summary>
    /// Each name here has a builder registered in Boot; the six LevelN names get theirs through its
    /// loop.
    /// </summary>
    public static readonly string[] BuildList =
    {
        "GuildhallSplash", "FlyingTrebuchetScreen", "MainMenu", "LevelSelect", "LoadingScene", "TouchAndHoldScene", "Credits",
        "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Normelia_WorkingScene",
    };

    public static void Boot()
    {
        Dictionary<string, Action> builders = new Dictionary<string, Action>
        {
            ["GuildhallSplash"] = () => Add<GuildhallSplashTimer>(Make("GuildhallSplashTimer")).delay = 3.0f,
            ["FlyingTrebuchetScreen"] = () => Add<TrebuchetSplashTimer>(Make("TrebuchetSplashTimer")).delay = 3.0f,
            ["MainMenu"] = BuildMainMenu,
            ["LevelSelect"] = BuildLevelSelect,
            ["LoadingScene"] = BuildLoadingScene,
            ["Credits"] = () => Button("GoToMenuScene", null, Add<SwitchNewGame>(Make("Credits")).GoToMenuScene),
        };
        for (int level = 1; level <= 6; level++)
        {
            // Copied on each iteration because the lambdas run after the loop ends; capturing the
            // shared loop variable would make all six build level 7.
            int number = level;
            builders["Level" + number] = () => BuildLevel(number, false);
        }
        // Level 1's layout with keyboard control; level 0 is the single-dwarf tutorial layout.
        builders["Normelia_WorkingScene"] = () => BuildLevel(1, true);
        builders["TouchAndHoldScene"] = () => BuildLevel(0, false);
        Engine.Boot(BuildList, builders);
    }

    /// <summary>
    /// Math.Round rounds halves to even, so 2.5 and 3.5 frames give 2 and 4; anything under half a
    /// frame gives 0, and Wait then runs no frames.
    /// </summary>
    public static int Frames(float seconds)
    {
        return (int)Math.Round(seconds / Engine.FrameSeconds);
    }

    public static void Wait(float seconds)
    {
        for (int frames = Frames(seconds); frames > 0; frames--)
        {
            Engine.Frame();
        }
    }

    public static bool Press(string name)
    {
        // The first button found with that exact name wins. A missing or non-interactable one
        // returns false; otherwise every listener runs in the order it was added.
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
        if (button == null || !button.interactable)
        {
            return false;
        }
        button.onClick.Invoke();
        return true;
    }

    /// <summary>
    /// Parents the object before positioning it, so x and y are local to the parent, or world
    /// coordinates when parent is null; z is always 0.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, float x = 0.0f, float y = 0.0f, string tag = "Untagged", int layer = 0)
    {
        GameObject gameObject = new GameObject(name) { tag = tag, layer = layer };
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = new Vector3(x, y, 0.0f);
        return gameObject;
    }

    public static T Add<T>(GameObject gameObject) where T : Component, new()
    {
        return gameObject.AddComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text = "", string tag = "Untagged")
    {
        Text label = Add<Text>(Make(name, parent, 0.0f, 0.0f, tag));
        label.text = text;
        return label;
    }

    /// <summary>
    /// Listeners run in argument order, so menu buttons play PlayMenuSound before they switch
    /// scene.
    /// </summary>
    public static Button Button(string name, Transform parent, params UnityAction[] calls)
    {
        Button button = Add<Button>(Make(name, parent));
        foreach (UnityAction call in calls)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    public static AudioClip Silence(string name, float seconds)
    {
        // The clip is mono at 1000 samples per second, so the sample count is the seconds times
        // 1000, truncated: 0.2 s gives 200. The name is what AudioSource.Play records in
        // Engine.Sounds for Program.Report to print.
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }

    /// <summary>
    /// Each menu gets its own AudioManager object with an AudioSource, plus a MenuSound whose
    /// select sound is a 0.2 s silent clip.
    /// </summary>
    private static MenuSound Menu(GameObject menu)
    {
        Add<AudioSource>(Add<AudioManager>(Make("AudioManager")).gameObject);
        MenuSound menuSound = Add<MenuSound>(menu);
        menuSound.menuSelectSound = Silence("MenuSelect", 0.2f);
        return menuSound;
    }

    private static void BuildMainMenu()
    {
        GameObject menu = Make("MainMenu");
        SwitchNewGame switcher = Add<SwitchNewGame>(menu);
        MenuSound menuSound = Menu(menu);
        Add<SceneControllerScript>(menu);
        MenuMusic();
        // The host's press command matches these names, so they must stay as spelled.
        Button("GoToLevleSelect", menu.transform, menuSound.PlayMenuSound, switcher.GoToLevleSelect);
        Button("GoToControlsSplashScreen", menu.transform, menuSound.PlayMenuSound, switcher.GoToControlsSplashScreen);
        Button("GoToCredits", menu.transform, menuSound.PlayMenuSound, switcher.GoToCredits);
        Button("QuitGame", menu.transform, menuSound.PlayMenuSound, switcher.QuitGame);
    }

    private static void BuildLevelSelect()
    {
        GameObject menu = Make("LevelSelect");
        SwitchNewGame switcher = Add<SwitchNewGame>(menu);
        LevelSelection selection = Add<LevelSelection>(menu);
        LevelSelectProgressController progress = Add<LevelSelectProgressController>(menu);
        MenuSound menuSound = Menu(menu);
        UnityAction[] levels = { switcher.GoToLevel1, switcher.GoToLevel2, switcher.GoToLevel3, switcher.GoToLevel4, switcher.GoToLevel5, switcher.GoToLevel6 };
        for (int level = 1; level <= 6; level++)
        {
            Transform button = Button("Level" + level, menu.transform, menuSound.PlayMenuSound, levels[level - 1]).transform;
            Label("HighScore", button);
            GameObject dwarfProgress = Make("DwarfProgress", button);
            Add<Image>(Make("BronzeDwarf", dwarfProgress.transform));
            Add<Image>(Make("SilverDwarf", dwarfProgress.transform));
            Add<Image>(Make("GoldDwarf", dwarfProgress.transform));
        }
        Button("ShowResetProgressWindow", menu.transform, menuSound.PlayMenuSound, progress.ShowResetProgressWindow);
        progress.m_resetConfirmationWindow = Make("ResetConfirmationWindow", menu.transform);
        Button("ResetProgress", progress.m_resetConfirmationWindow.transform, menuSound.PlayMenuSound, progress.ResetProgress);
        Button("CancelResetProgress", progress.m_resetConfirmationWindow.transform, menuSound.PlayMenuSound, progress.CancelResetProgress);
        // Deactivated only after both confirmation buttons are under it, so the window and its
        // buttons start hidden together.
        progress.m_resetConfirmationWindow.SetActive(false);
        Button("GoToMenuScene", menu.transform, menuSound.PlayMenuSound, switcher.GoToMenuScene);
        Button("LoadLevel1", menu.transform, menuSound.PlayMenuSound, selection.LoadLevel1);
        Button("LoadLevel2", menu.transform, menuSound.PlayMenuSound, selection.LoadLevel2);
        Button("LoadLevel3", menu.transform, menuSound.PlayMenuSound, selection.LoadLevel3);
        Button("LoadLevelMainMenu", menu.transform, menuSound.PlayMenuSound, selection.LoadLevelMainMenu);
    }

    private static void BuildLoadingScene()
    {
        SceneLoader loader = Add<SceneLoader>(Make("SceneLoader"));
        loader.m_loadingText = Label("LoadingText", null, "Loading");
        loader.m_maxLoadingAnimationSeconds = 1.0f;
    }
}
