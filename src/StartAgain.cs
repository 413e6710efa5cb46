using UnityEngine;
using UnityEngine.SceneManagement;

public static class StartAgain
{
    public static void LoadStartScreen()
    {
        // The kept tiles and the static values outlive scenes, so the next run would carry them on.
        Object.Destroy(Game.interactiveTileParent);
        Game.NewRun();
        SceneManager.LoadScene(0);
    }
}
