// Stand-in for Unity's runtime statics (Time, Debug, Application, PlayerPrefs, Resources, Screen),
// its yield instructions and attributes. PlayerPrefs keeps a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            EngineHost.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public enum RuntimePlatform { WindowsEditor, LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>The folder for saves and PlayerPrefs: the GAME_DATA_PATH environment variable, else a folder in the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "RobotGame");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        /// <summary>The host picks the platform (the store links follow it).</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>Addresses the game asked to open, in order.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }
        /// <summary>
        /// Nothing stops: the host only sees a flag, while Unity's player exits.
        /// </summary>
        public static void Quit() { EngineHost.QuitRequested = true; }

        internal static void Reset()
        {
            OpenedURLs.Clear();
            platform = RuntimePlatform.LinuxPlayer;
            targetFrameRate = -1;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string s_Path;

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                // The cache is read again whenever the data path changes, so switching
                // GAME_DATA_PATH brings up that folder's prefs.
                if (s_Values == null || s_Path != path)
                {
                    s_Path = path;
                    s_Values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }
        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every Set writes the whole file at once. Unity keeps changes in memory until
            // PlayerPrefs.Save is called or the application quits.
            File.WriteAllText(s_Path, JsonSerializer.Serialize(s_Values));
        }
        internal static void Reload() { s_Values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : ""; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    /// <summary>Loads what ships in Resources/: a text file per asset path that names the prefab's
    /// component types, one a line, or the ScriptableObject type. A line "- Name" starts a child
    /// object of the prefab, and the types after it are that child's.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (s_Loaded.TryGetValue(path, out Object cached)) return cached;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            string[] lines = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != "").ToArray();
            Type[] types = lines.TakeWhile(l => !l.StartsWith("- ")).Select(FindType).ToArray();
            Object asset;
            if (types.Length == 1 && typeof(ScriptableObject).IsAssignableFrom(types[0]))
            {
                asset = (Object)Activator.CreateInstance(types[0], true);
                // Its art (meshes, materials, ...) is a blank placeholder named after the asset and field.
                foreach (var f in types[0].GetFields().Where(f => typeof(Object).IsAssignableFrom(f.FieldType)
                    && !typeof(GameObject).IsAssignableFrom(f.FieldType) && !typeof(Component).IsAssignableFrom(f.FieldType)
                    && !typeof(ScriptableObject).IsAssignableFrom(f.FieldType)))
                {
                    Object art = (Object)Activator.CreateInstance(f.FieldType, true);
                    art.name = Path.GetFileName(path) + "." + f.Name;
                    f.SetValue(asset, art);
                }
            }
            else
            {
                GameObject prefab = new GameObject(Path.GetFileName(path), false), target = prefab;
                foreach (string line in lines)
                {
                    if (!line.StartsWith("- ")) { target.AttachComponent(FindType(line)); continue; }
                    target = new GameObject(line.Substring(2), false);
                    target.transform.parent = prefab.transform;
                }
                asset = prefab;
            }
            asset.name = Path.GetFileName(path);
            s_Loaded[path] = asset;
            return asset;
        }
        public static T Load<T>(string path) where T : Object
        {
            Object asset = Load(path);
            return asset as T ?? (asset as GameObject)?.GetComponent<T>();
        }

        static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                ?? throw new InvalidOperationException("Resources: no type " + name);
        }
    }

    public class ScriptableObject : Object { }

    public class WaitForSeconds
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>As in the engine, the scene changes at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestScene(sceneBuildIndex); }
    }
}
