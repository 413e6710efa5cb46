/*
 * Quit closes the built application; the Unity Editor ignores the call.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }
}
