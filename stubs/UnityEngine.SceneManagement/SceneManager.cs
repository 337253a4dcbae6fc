// Stand-in for UnityEngine.SceneManagement (Unity is not here): scenes are build actions registered
// with Engine.RegisterScene; LoadScene loads at the end of the frame (at once outside a frame),
// LoadSceneAsync reports 0.9 from the next frame and loads once allowSceneActivation is true.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestLoadAsync(sceneName);
    }
}
