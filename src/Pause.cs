/*
 * Escape toggles pausing. Pausing shows the menu, sets timeScale to 0 and raises isPaused, which
 * OverworldPlayer checks before walking. Resume undoes all three.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
    [SerializeField] GameObject pauseMenu;
    public static bool isPaused;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPaused)
            {
                Resume();
            }
            else
            {
                PauseGame();
            }
        }
    }

    public void Resume()
    {
        pauseMenu.SetActive(false);
        Time.timeScale = 1f;
        isPaused = false;
    }

    void PauseGame()
    {
        pauseMenu.SetActive(true);
        Time.timeScale = 0f;
        isPaused = true;
    }

    public void ReturnHome()
    {
        // Resume first, so the start screen does not open with time stopped and the flag still
        // set.
        Resume();
        StartAgain.LoadStartScreen();
    }
}
