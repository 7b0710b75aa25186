// Unity engine stand-in: time, random numbers, PlayerPrefs (kept in a file), screen, input (no
// device here: nothing is pressed), application and scene loading, resources, logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeValue, levelLoadTime;
        /// <summary>
        /// Fixed at 1/60 s whatever the real time between frames, unlike Unity, which measures the
        /// time of each frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)timeValue; } }
        public static float timeSinceLevelLoad { get { return (float)(timeValue - levelLoadTime); } }
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max itself is never returned, while Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    /// <summary>
    /// Kept in a text file, one "key=value" a line. The file is the one named by the environment
    /// variable PLAYERPREFS_FILE (default "PlayerPrefs.txt" in the working folder), or the one the
    /// host sets in PlayerPrefs.FilePath; each player of a two-player game has their own.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, string> values;

        public static string FilePath
        {
            get { return path ?? (path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"); }
            set { path = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int r) ? r : defaultValue;
        }
        /// <summary>
        /// Each SetInt rewrites the whole file at once; Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); Save(); }
        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920×1080 here; Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum KeyCode { None, W, A, S, D, E, R, T, Space, LeftShift, Escape }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetKey(KeyCode k) { return false; }
        public static bool GetKeyDown(KeyCode k) { return false; }
        public static bool GetKeyUp(KeyCode k) { return false; }
        public static bool GetMouseButton(int b) { return false; }
        public static bool GetMouseButtonDown(int b) { return false; }
        public static bool GetMouseButtonUp(int b) { return false; }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.ActiveSceneIndex; } }
        public static string loadedLevelName { get { return Engine.ActiveScene; } }
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        public static void LoadLevel(int index) { Engine.RequestScene(Engine.SceneName(index)); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.Resource(path); }
        public static T Load<T>(string path) where T : Object { return Engine.Resource(path) as T; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        public static void LogException(Exception e) { Engine.Report(e); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string name) { Engine.RequestScene(name); }
        public static void LoadScene(int index) { Engine.RequestScene(Engine.SceneName(index)); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene, buildIndex = Engine.ActiveSceneIndex }; }
    }
}
