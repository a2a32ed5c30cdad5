// Stand-in for the Unity engine: the player's services (keys, time, screen, paths, log,
// resources) and its frame loop, which the host drives.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        C = 99,
        R = 114,
        X = 120,
        Z = 122,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        F4 = 285,
        JoystickButton0 = 330,
        JoystickButton1 = 331,
        JoystickButton2 = 332,
    }

    public static class Input
    {
        // keys held now and in the frame before; the host sets both the keys and the axes
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> before = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode _key) { return held.Contains(_key); }
        public static bool GetKeyDown(KeyCode _key) { return held.Contains(_key) && !before.Contains(_key); }
        public static float GetAxis(string _axisName)
        {
            float v;
            return axes.TryGetValue(_axisName, out v) ? v : 0;
        }

        internal static void end_frame() { before = new HashSet<KeyCode>(held); }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float deltaTime { get { return 1.0f / 60; } }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; private set; } = true;

        public static void SetResolution(int _width, int _height, bool _fullscreen, int _preferredRefreshRate)
        {
            width = _width;
            height = _height;
            fullScreen = _fullscreen;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string persistentDataPath { get; } = Directory.CreateDirectory(Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "unity3d")).FullName;
        public static string streamingAssetsPath { get { return Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets"); } }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Debug
    {
        public static void Log(object _message)
        {
            System.Console.WriteLine("frame " + Time.frameCount + ": " + _message);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Loads Resources/NAME.png beside the build; a texture takes its size from the PNG header.
        /// </summary>
        public static T Load<T>(string _path) where T : Object
        {
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", _path + ".png");
            if (!File.Exists(file)) return null;
            byte[] h = new byte[24];
            using (FileStream fs = File.OpenRead(file)) fs.ReadExactly(h);
            return new Texture2D(h[16] << 24 | h[17] << 16 | h[18] << 8 | h[19], h[20] << 24 | h[21] << 16 | h[22] << 8 | h[23]) { name = _path } as T;
        }
    }

    /// <summary>
    /// The host's part of the player: runs one frame of the current scene.
    /// </summary>
    public static class PlayerLoop
    {
        public static void frame()
        {
            Time.frameCount++;
            SceneManagement.SceneManager.load_pending();
            MonoBehaviour.frame();
            Input.end_frame();
        }
    }
}
