/*
 * Runs the game as a console program. It boots the game, then reads commands from standard input
 * until input ends or quit is requested, advancing frames and printing what changed. Report prints
 * the sounds recorded since its last call, the scene name when it changes, and otherwise each
 * non-empty Text whose content differs from the last report; s_sceneName and s_texts hold what was
 * last reported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    private static string s_sceneName;
    private static Dictionary<Text, string> s_texts = new Dictionary<Text, string>();

    public static void Main()
    {
        Game.Boot();
        Report();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            switch (words[0])
            {
                case "wait":
                    // Reports after every frame and stops early once quit is requested.
                    for (int frames = Game.Frames(Number(words[1])); frames > 0 && !Application.quitRequested; frames--)
                    {
                        Engine.Frame();
                        Report();
                    }
                    break;
                case "axis":
                    Input.SetAxis("Horizontal", Number(words[1]));
                    Input.SetAxis("Vertical", Number(words[2]));
                    break;
                case "key":
                    Input.SetKeyDown(Enum.Parse<KeyCode>(words[1]));
                    Engine.Frame();
                    Report();
                    break;
                case "touch":
                    Input.SetTouch(Enum.Parse<TouchPhase>(words[1]), new Vector2(Number(words[2]), Number(words[3])));
                    break;
                case "press":
                    // Runs one frame on each side of the click and reports once afterwards. A
                    // missing or disabled button is silently ignored, because Press's result is
                    // not checked.
                    Engine.Frame();
                    Game.Press(words[1]);
                    Engine.Frame();
                    Report();
                    break;
                default:
                    Console.WriteLine("commands: wait S, axis H V, key NAME, touch PHASE X Y, press NAME");
                    break;
            }
        }
    }

    private static float Number(string word)
    {
        // Invariant culture, so "0.5" parses the same under any locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static void Report()
    {
        foreach (string sound in Engine.Sounds)
        {
            Console.WriteLine("sound: " + sound);
        }
        Engine.Sounds.Clear();
        // On a scene change it returns before comparing texts, and s_texts keeps the old scene's
        // entries. On the next report every non-empty text of the new scene is unseen, so all of
        // them print then.
        if (SceneManager.GetActiveScene().name != s_sceneName)
        {
            s_sceneName = SceneManager.GetActiveScene().name;
            Console.WriteLine("scene: " + s_sceneName);
            return;
        }
        Text[] texts = UnityEngine.Object.FindObjectsOfType<Text>();
        foreach (Text text in texts)
        {
            if (text.text != "" && s_texts.GetValueOrDefault(text) != text.text)
            {
                Console.WriteLine(text.name + ": " + text.text);
            }
        }
        s_texts = texts.ToDictionary(t => t, t => t.text);
    }
}
