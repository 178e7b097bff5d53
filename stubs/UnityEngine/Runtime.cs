// Stand-in for Unity's Time, Input, Application, Debug, Gizmos and PlayerPrefs; the Set* input calls
// are the host's. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1.0f;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode
    {
        Return,
        Escape,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
    }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        private static Dictionary<string, float> s_axes = new Dictionary<string, float>();
        private static HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
        private static bool s_mouseDown;

        public static Touch[] touches { get; private set; } = new Touch[0];
        public static Vector3 mousePosition { get; private set; }

        public static float GetAxis(string axisName)
        {
            return s_axes.TryGetValue(axisName, out float value) ? value : 0.0f;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 is ever reported. Unity also reports buttons 1 and 2.
            return button == 0 && s_mouseDown;
        }

        public static void SetAxis(string axisName, float value)
        {
            s_axes[axisName] = value;
        }

        public static void SetKeyDown(KeyCode key)
        {
            s_keysDown.Add(key);
        }

        public static void SetTouch(TouchPhase phase, Vector2 position)
        {
            touches = new[] { new Touch { fingerId = 0, phase = phase, position = position } };
        }

        public static void SetMouse(Vector3 position, bool buttonDown)
        {
            mousePosition = position;
            s_mouseDown = buttonDown;
        }

        internal static void Clear()
        {
            s_axes.Clear();
            mousePosition = Vector3.zero;
            touches = new Touch[0];
            EndFrame();
        }

        internal static void EndFrame()
        {
            s_keysDown.Clear();
            s_mouseDown = false;
            if (touches.Length > 0 && touches[0].phase == TouchPhase.Ended)
            {
                touches = new Touch[0];
            }
        }
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit()
        {
            // Only sets a flag and leaves the program running. In a Unity player, Quit shuts the
            // application down.
            quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Draws nothing. In Unity the line shows in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> s_values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = File.Exists(FileName)
                        ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return s_values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        public static void Save()
        {
            // Writes to a text file in the working directory. Unity keeps PlayerPrefs in platform
            // storage.
            File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
