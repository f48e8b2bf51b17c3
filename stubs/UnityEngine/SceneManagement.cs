// Stand-in for UnityEngine.SceneManagement: loading by name or build index, the active scene and sceneLoaded for the host.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "", buildIndex = -1 };
        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void Clear() { active = new Scene { name = "", buildIndex = -1 }; sceneLoaded = null; }
        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(int buildIndex) { Load(new Scene { name = Engine.BuildScenes[buildIndex], buildIndex = buildIndex }); }
        /// <summary>
        /// A name missing from the build list still loads here with buildIndex -1, while Unity
        /// refuses to load it.
        /// </summary>
        public static void LoadScene(string sceneName) { Load(new Scene { name = sceneName, buildIndex = Engine.BuildScenes.IndexOf(sceneName) }); }

        static void Load(Scene scene)
        {
            foreach (GameObject go in Engine.objects.Where(g => !g.transform.root.gameObject.keep).ToList()) Engine.DestroyNow(go);
            active = scene;
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }
    }
}
