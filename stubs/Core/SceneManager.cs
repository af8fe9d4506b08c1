// Stand-in for the engine's scene management: loading a scene empties the world (except DontDestroyOnLoad
// objects), names the active scene and raises sceneLoaded, where the host builds the scene's objects.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        internal static Scene s_activeScene = new Scene("");

        // Raised inside Engine.Build, so Awake of what the handlers create runs after they return.
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        // Inside Engine.Step the load happens at the end of the frame; outside, at once.
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return s_activeScene;
        }

        internal static void RaiseSceneLoaded(Scene scene)
        {
            Action<Scene, LoadSceneMode> handlers = sceneLoaded;
            if (handlers == null)
            {
                return;
            }
            foreach (Action<Scene, LoadSceneMode> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(scene, LoadSceneMode.Single);
                }
                catch (Exception e)
                {
                    Engine.Report(e, "sceneLoaded");
                }
            }
        }
    }
}
