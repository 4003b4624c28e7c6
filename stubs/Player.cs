// Stand-in for Unity 4's player: the frame loop, level loading and the engine's static state
// (Time, Input, Application, Screen, PlayerPrefs, Debug). The host, the example or a test, drives it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Player
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        // The levels that the host can build, by name; their order gives Application.loadedLevel.
        public static string[] levels = new string[0];
        public static Action<string> build;
        internal static string pendingLevel;

        // One frame: Start for scripts that have not started, Update, then coroutines; a level
        // asked for during the frame loads at its end.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (Live(b))
                {
                    b.Send("Update");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (Live(b))
                {
                    b.RunCoroutines();
                }
            }
            Input.mouseUp = false;
            Input.keyDown = KeyCode.None;
            if (pendingLevel != null)
            {
                Load(pendingLevel);
            }
        }

        public static void Focus(bool hasFocus)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (Live(b))
                {
                    b.Send("OnApplicationFocus", hasFocus);
                }
            }
        }

        // Destroys every root object that DontDestroyOnLoad did not keep, then builds the level
        // if the host has it; any other level leaves an empty scene.
        public static void Load(string level)
        {
            pendingLevel = null;
            foreach (GameObject o in objects.ToArray())
            {
                if (o.transform.parent == null && !o.kept)
                {
                    o.Destroy();
                }
            }
            Debug.Log("Loading level " + level);
            Application.loadedLevelName = level;
            Application.loadedLevel = Array.IndexOf(levels, level);
            if (Application.loadedLevel >= 0)
            {
                build(level);
            }
        }

        // Destroys everything, kept objects too, and sets time back: a new run of the player.
        public static void Clear()
        {
            foreach (GameObject o in objects.ToArray())
            {
                o.Destroy();
            }
            pendingLevel = null;
            Time.timeScale = 1;
            Time.time = 0;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject o in objects)
            {
                foreach (Component c in o.components)
                {
                    if (c is MonoBehaviour)
                    {
                        list.Add((MonoBehaviour)c);
                    }
                }
            }
            return list;
        }

        static bool Live(MonoBehaviour b)
        {
            return b && b.gameObject.activeInHierarchy;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    // The host sets mousePosition, mouseUp and keyDown; each holds for one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseUp;
        public static KeyCode keyDown;

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static int loadedLevel;
        public static string loadedLevelName;

        public static void LoadLevel(string name)
        {
            Player.pendingLevel = name;
        }

        public static void LoadLevel(int index)
        {
            Player.pendingLevel = Player.levels[index];
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    // Kept in memory for the run; an unset key reads 0.
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, int> all = new SortedDictionary<string, int>(StringComparer.Ordinal);

        public static int GetInt(string key)
        {
            int value;
            all.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            all[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }
}
