// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement, UnityEngine.Events):
// only the members that the game's scripts call. The host lays out each scene's objects.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(Array.IndexOf(Host.buildScenes, sceneName));
        }

        // The old scene's objects go, bar those kept with DontDestroyOnLoad; the host lays out the
        // new scene, its scripts get Awake, then sceneLoaded is raised
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach(GameObject gameObject in GameObject.all.ToArray())
            {
                if(!gameObject.kept)
                {
                    gameObject.Remove();
                }
            }
            active = new Scene { name = Host.buildScenes[sceneBuildIndex], buildIndex = sceneBuildIndex };
            Host.layOut(active);
            foreach(MonoBehaviour script in Host.Scripts())
            {
                if(!script.awoken && script != null)
                {
                    script.awoken = true;
                    script.Call("Awake");
                }
            }
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
