// Stand-in for the Unity engine: scene loading. The host gives the build's scene names and a
// builder that creates a scene's objects.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            return GameObject.scene.FindAll(g => g.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        public static string[] scenes_in_build = { };
        public static System.Action<string> builder;
        static Scene active;
        static string pending;

        /// <summary>
        /// As in the player, the scene changes at the start of the next frame.
        /// </summary>
        public static void LoadScene(string _sceneName) { pending = _sceneName; }
        public static void LoadScene(int _sceneBuildIndex) { pending = scenes_in_build[_sceneBuildIndex]; }
        public static Scene GetActiveScene() { return active; }

        internal static void load_pending()
        {
            if (pending == null) return;
            GameObject.scene.Clear();
            active = new Scene { name = pending, buildIndex = System.Array.IndexOf(scenes_in_build, pending) };
            pending = null;
            builder?.Invoke(active.name);
        }
    }
}
