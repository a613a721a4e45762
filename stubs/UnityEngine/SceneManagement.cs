// Stand-in for UnityEngine.SceneManagement: a load is carried out at the end of the frame, from the
// scene builder the host registered under that name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        public static AsyncOperation LoadSceneAsync(string sceneName) { Engine.pendingScene = sceneName; return new AsyncOperation(); }
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene, buildIndex = Engine.sceneOrder.IndexOf(Engine.activeScene) };
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => Engine.pendingScene == null;
    }
}
