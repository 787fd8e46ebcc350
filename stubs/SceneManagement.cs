// Stand-in of the Unity engine's UnityEngine.SceneManagement namespace: the project's scripts import it
// and call nothing in it; the scene is built by the example (see README.md).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
