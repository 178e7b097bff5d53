using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Game
{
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
            ["Credits"] = () => Button("GoToMenuScene", null, Add<SwitchNewGame>(Make("Credits")).GoToMenuScene),
        };
        Engine.Boot(BuildList, builders);
    }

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
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
        if (button == null || !button.interactable)
        {
            return false;
        }
        button.onClick.Invoke();
        return true;
    }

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
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }

    private static void BuildMainMenu()
    {
        Add<AudioSource>(Add<AudioManager>(Make("AudioManager")).gameObject);
        GameObject menu = Make("MainMenu");
        SwitchNewGame switcher = Add<SwitchNewGame>(menu);
        MenuSound menuSound = Add<MenuSound>(menu);
        menuSound.menuSelectSound = Silence("MenuSelect", 0.2f);
        Add<SceneControllerScript>(menu);
        Button("GoToLevleSelect", menu.transform, menuSound.PlayMenuSound, switcher.GoToLevleSelect);
        Button("GoToControlsSplashScreen", menu.transform, menuSound.PlayMenuSound, switcher.GoToControlsSplashScreen);
        Button("GoToCredits", menu.transform, menuSound.PlayMenuSound, switcher.GoToCredits);
        Button("QuitGame", menu.transform, menuSound.PlayMenuSound, switcher.QuitGame);
    }
}
