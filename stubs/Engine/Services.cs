// Stand-in for Unity's Application, PlayerPrefs, Resources, SceneManager, WWW, WWWForm and the
// IMGUI GUI.Button: paths on this machine, prefs kept in a file, a resource registry the host
// fills, scene requests the host carries out, and real HTTP POSTs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        static string persistentPath;

        /// <summary>The StreamingAssets folder beside the running assembly.</summary>
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        /// <summary>GAME_DATA_DIR when set, else a folder beside the running assembly; a test may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                    persistentPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(persistentPath);
                return persistentPath;
            }
            set { persistentPath = value; PlayerPrefs.Reload(); }
        }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        /// <summary>
        /// Every pref is kept as text, so a value stored with SetString that parses as an integer
        /// is returned here. Unity's GetInt gives the default for a key set by SetString.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
    }

    public static class Resources
    {
        static Dictionary<string, Object> registry = new Dictionary<string, Object>();

        /// <summary>What the host registers under a path (a prefab or an asset).</summary>
        public static void Register(string path, Object asset) { registry[path] = asset; }

        public static Object Load(string path) { return registry.TryGetValue(path, out Object o) ? o : null; }
    }

    public class WWWForm { }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;

        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }

        public WWW(string url, byte[] postData) { task = Post(url, postData); }

        async Task Post(string url, byte[] postData)
        {
            try
            {
                HttpResponseMessage response = await client.PostAsync(url, new ByteArrayContent(postData));
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        internal void Wait() { task.Wait(); }
    }

    public static class GUI
    {
        /// <summary>The text of the IMGUI button the host presses this frame.</summary>
        public static string pressed;

        public static bool Button(Rect position, string text)
        {
            // The rectangle is ignored, and only a match on the text the host set counts, at most
            // once. Unity reports a click inside the rectangle.
            if (pressed != text) return false;
            pressed = null;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Player.sceneName }; }
        public static void LoadScene(string sceneName) { Player.requestedScene = sceneName; }
    }
}
