// Stand-in for the Unity engine (not the engine itself): scene loading by name, from the layouts
// that the host registers with Engine.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame every object not kept by DontDestroyOnLoad goes and the
        /// named scene is laid out.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}
