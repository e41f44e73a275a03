// Stand-in for Unity's SceneManager: the player builds each scene's objects when the game asks for it.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded => true;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Host.RequestScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.RequestSceneAsync(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Host.RequestSceneAsync(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
