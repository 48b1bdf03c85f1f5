// Stand-in for UnityEngine.SceneManagement and AsyncOperation: loads are handed to the host (Host.SceneLoader).
namespace UnityEngine
{
    // A scene load under way; the host reports 0.9 until activation is allowed, then loads at the end of the frame.
    public class AsyncOperation : YieldInstruction
    {
        internal readonly string sceneName;
        internal AsyncOperation(string scene) { sceneName = scene; }
        public float progress { get; internal set; } = 0.9f;
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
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
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.RequestSceneAsync(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Host.ActiveScene };
    }
}
