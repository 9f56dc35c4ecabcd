// Stand-in for the Unity engine's SceneManagement and UI.Text. The stand-in has no scene files: LoadScene
// makes the named scene the active one and tells its listeners, and keeps every object as it is.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene _active;

        public static event Action<Scene, Scene> activeSceneChanged;

        public static void LoadScene(string sceneName)
        {
            var previous = _active;
            _active = new Scene { name = sceneName };
            Debug.Log("Scene loaded: " + sceneName);
            activeSceneChanged?.Invoke(previous, _active);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}
