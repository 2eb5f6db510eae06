// Stand-in for the Unity engine: the player loop, scenes, time, input, screen, log, PlayerPrefs and
// Resources. Engine is the host's side that Unity's player would play: it registers the scenes that
// would be made in the editor, loads them and runs their frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingLevel;

        /// <summary>
        /// The code that builds a scene's objects, run each time the scene is loaded.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Swaps the scene now: the old objects go, the scene's code builds the new ones, then
        /// OnEnable runs for what is active.
        /// </summary>
        public static void LoadScene(string name)
        {
            pendingLevel = null;
            foreach (GameObject root in GameObject.roots.ToArray())
            {
                Object.Destroy(root);
            }
            scenes[name]();
            Application.loadedLevelName = name;
            foreach (GameObject root in GameObject.roots.ToArray())
            {
                root.SendToTree("OnEnable");
            }
        }

        /// <summary>
        /// One frame: Start once for each behaviour before its first Update, then Update of every
        /// active behaviour; a level asked for during the frame is loaded at its end.
        /// </summary>
        public static void Frame()
        {
            List<Behaviour> live = new List<Behaviour>();
            foreach (GameObject root in GameObject.roots.ToArray())
            {
                live.AddRange(root.GetComponentsInChildren<MonoBehaviour>());
            }
            foreach (Behaviour b in live)
            {
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    b.Call("Start", null);
                }
            }
            foreach (Behaviour b in live)
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.Call("Update", null);
                }
            }
            if (pendingLevel != null)
            {
                LoadScene(pendingLevel);
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// The scene changes at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>
        /// Frames run at a fixed step of 1/50 s, scaled by timeScale.
        /// </summary>
        public static float deltaTime
        {
            get { return 0.02f * timeScale; }
        }
    }

    /// <summary>
    /// The host sets the touches and the axes; a button is down while its axis is not zero.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool GetButton(string name)
        {
            return GetAxis(name) != 0f;
        }

        public static float GetAxis(string name)
        {
            float value;
            axes.TryGetValue(name, out value);
            return value;
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Screen
    {
        public static int width = 1280;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Values live in a file in the working folder, written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FILE = "PlayerPrefs.json";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FILE) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FILE)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key)
        {
            int value;
            int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key)
        {
            float value;
            float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public static void SetFloat(string key, float value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void Save()
        {
            File.WriteAllText(FILE, JsonSerializer.Serialize(Values));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Resources
    {
        /// <summary>
        /// There is no art here: gives a blank object of the type, named after the path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            Object o = (Object)Activator.CreateInstance(type);
            o.name = path;
            return o;
        }
    }
}
