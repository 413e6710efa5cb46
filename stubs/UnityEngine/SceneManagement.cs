// Stands in for the Unity engine's scene manager: only the members the game's scripts call.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex;
}

public static class SceneManager
{
    // Takes effect at the end of the frame.
    public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;

    public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
}
