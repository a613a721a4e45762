// Stand-in for UnityEngine.SceneManagement: a load is carried out at the end of the frame, from the
// scene builder the host registered under that name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        public static AsyncOperation LoadSceneAsync(string sceneName) { Engine.pendingScene = sceneName; return new AsyncOperation(); }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction { }
}
