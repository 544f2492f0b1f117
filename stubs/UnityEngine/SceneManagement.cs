// Stand-in for the engine's scene loading (UnityEngine.SceneManagement): scenes are builders that
// the host registers; a load happens at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int buildIndex) => Engine.RequestScene(buildIndex.ToString());
        public static void LoadScene(string name) => Engine.RequestScene(name);
    }
}
