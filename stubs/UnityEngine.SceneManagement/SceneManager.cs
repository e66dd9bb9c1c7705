// Stand-in for UnityEngine.SceneManagement: scenes are the ones the host registered with
// EngineHost.RegisterScene (registration order gives the build index). A load asked for during a
// frame happens at the end of that frame, otherwise at the start of the next; LoadSceneAsync completes at the end
// of a frame once allowSceneActivation is true (progress stays at 0.9 until then).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }

        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene(Engine.activeSceneName, Engine.activeSceneIndex);
        }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(Engine.SceneIndex(sceneName));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.RequestLoadAsync(Engine.SceneIndex(sceneName));
        }
    }
}
