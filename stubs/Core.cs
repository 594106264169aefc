// Stand-in for UnityEngine's core services: Time, Debug, PlayerPrefs, Application, Input, Screen, LayerMask, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { strings.Remove(key); ints[key] = value; }
        public static string GetString(string key) { return strings.TryGetValue(key, out string v) ? v : ""; }
        public static void SetString(string key, string value) { ints.Remove(key); strings[key] = value; }
        public static bool HasKey(string key) { return ints.ContainsKey(key) || strings.ContainsKey(key); }

        // One value a line: i or s, the key, the value, separated by tabs.
        public static void Save()
        {
            // Save writes nothing until Load has set a path, while Unity writes the preferences to
            // the device's storage.
            if (file == null) return;
            File.WriteAllLines(file, ints.Select(p => "i\t" + p.Key + "\t" + p.Value)
                .Concat(strings.Select(p => "s\t" + p.Key + "\t" + p.Value)));
        }

        internal static void Load(string path)
        {
            Clear();
            file = path;
            if (!File.Exists(path)) return;
            foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t', 3)).Where(p => p.Length == 3))
            {
                if (parts[0] == "i") SetInt(parts[1], int.Parse(parts[2]));
                else SetString(parts[1], parts[2]);
            }
        }

        internal static void Clear()
        {
            ints.Clear();
            strings.Clear();
            file = null;
        }
    }

    public enum RuntimePlatform { Android = 11 }

    public static class Application
    {
        /// <summary>
        /// This is fixed at Android whatever the host, and Screen below is likewise fixed at 1280
        /// by 720.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int loadedLevel { get { return Engine.sceneIndex; } }
        public static string loadedLevelName { get { return Engine.SceneName; } }
        public static int levelCount { get { return Engine.SceneCount; } }

        public static void Quit()
        {
            Debug.Log("[application] quit");
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url) { Debug.Log("[application] open " + url); }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
        /// <summary>
        /// Only button 0 can read as pressed here, and only while Engine.tap is set.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.tap; }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public struct LayerMask
    {
        static Dictionary<string, int> layers;

        // Unity's built-in layers, then the game's own from ProjectSettings/TagManager.txt.
        public static int NameToLayer(string layerName)
        {
            if (layers == null)
            {
                layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
                string path = Path.Combine(AppContext.BaseDirectory, "TagManager.txt");
                // A missing TagManager.txt makes the first call throw, and a layer named there
                // replaces a built-in one of the same name.
                foreach (var parts in File.ReadAllLines(path).Select(l => l.Trim().Split(' ', 2)).Where(p => p.Length == 2))
                    layers[parts[1]] = int.Parse(parts[0]);
            }
            return layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
