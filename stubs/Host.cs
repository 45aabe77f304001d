// Stand-in for the Unity engine: the host's part, which the engine does for itself and has no API
// for. The example and the tests play the engine through these members alone.
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        // The build list: scene names by build index
        public static string[] buildScenes;

        // Lays out a loading scene's objects and sets their fields, before their Awake
        public static Action<Scene> layOut;

        // Steps frames: Start on each script not started yet, then Update on each live, enabled one
        public static void Step(int frames = 1)
        {
            for(int frame = 0; frame < frames; frame++)
            {
                foreach(MonoBehaviour script in Scripts())
                {
                    if(!script.started && script != null)
                    {
                        script.started = true;
                        script.Call("Start");
                    }
                }
                foreach(MonoBehaviour script in Scripts())
                {
                    if(script.enabled && script != null)
                    {
                        script.Call("Update");
                    }
                }
            }
        }

        // Ends a run: every object goes, kept or not, and no scene is active
        public static void EndRun()
        {
            foreach(GameObject gameObject in GameObject.all.ToArray())
            {
                gameObject.Remove();
            }
            SceneManager.active = new Scene();
        }

        internal static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach(GameObject gameObject in GameObject.Live())
            {
                foreach(Component component in gameObject.components)
                {
                    if(component is MonoBehaviour script)
                    {
                        scripts.Add(script);
                    }
                }
            }
            return scripts;
        }
    }
}
