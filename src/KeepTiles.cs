/*
 * Keeps a single tile container across scene loads: later copies destroy themselves, and the first
 * registers as Game.interactiveTileParent.
 */
using UnityEngine;

public class KeepTiles : MonoBehaviour
{
    private void Awake()
    {
        if (FindObjectsOfType<KeepTiles>().Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            Game.interactiveTileParent = gameObject;
            DontDestroyOnLoad(gameObject);
        }
    }
}
