// Stand-in for the Unity engine (UnityEngine.SceneManagement, PlayerPrefs): scenes without scene files, and
// player preferences kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene s_aActive;
        static string s_strPending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // The load happens at the start of the next frame: what is not kept with DontDestroyOnLoad is destroyed,
        // the scene becomes active and sceneLoaded is raised.
        public static void LoadScene(string sceneName)
        {
            s_strPending = sceneName;
        }

        internal static void FinishLoad()
        {
            if (s_strPending == null)
            {
                return;
            }
            foreach (GameObject go in EngineHost.s_ltRoot.ToArray())
            {
                if (!go.m_bKeep)
                {
                    Object.DestroyImmediate(go);
                }
            }
            s_aActive.name = s_strPending;
            s_strPending = null;
            EngineHost.Guard(() => sceneLoaded?.Invoke(s_aActive, LoadSceneMode.Single));
        }
    }
}

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_mapValue;
        static string s_strFile;

        // playerprefs.json in the working folder, or the file PLAYERPREFS_PATH names
        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_strFile != FilePath)
                {
                    s_strFile = FilePath;
                    s_mapValue = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return s_mapValue;
            }
        }

        public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : ""; }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Save();
            }
        }

        static void Save() { File.WriteAllText(s_strFile, JsonSerializer.Serialize(s_mapValue)); }
    }
}
