// Stand-in for Unity's static engine services: Time, Input, PlayerPrefs, Debug, Application, SceneManager.
using System;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60f;
        /// <summary>
        /// This always equals deltaTime and cannot be set, unlike Unity, where fixedDeltaTime is
        /// its own settable step length.
        /// </summary>
        public static float fixedDeltaTime => deltaTime;
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad => time - Host.levelLoadTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => Host.TouchCount;

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key) || (key >= KeyCode.Mouse0 && down[key - KeyCode.Mouse0]);

        internal static void EndFrame()
        {
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
            keysDown.Clear();
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Host.Log("Warning: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// The setter drops its value and there is no getter, unlike Unity, where the target frame
        /// rate can be read and takes effect.
        /// </summary>
        public static int targetFrameRate { set { } }
        /// <summary>
        /// This is null until Host.Reset sets it to a fresh temporary directory.
        /// </summary>
        public static string persistentDataPath { get; internal set; }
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
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
        public static void LoadScene(string sceneName) => Host.Load(sceneName);
    }
}
