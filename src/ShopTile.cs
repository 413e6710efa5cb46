/*
 * Takes the overworld tint. Stepping on the tile disables its collider and animation and loads
 * scene 6. After Shoppingspree sets startChange and scene 3 is active, the tile spawns the
 * black-square prefab over itself and, 0.75 seconds later, switches to newSprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class ShopTile : MonoBehaviour
{
    Color originalColor;
    [SerializeField] GameObject blackSquare;
    [SerializeField] Sprite newSprite;

    public static bool startChange;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Animator>().enabled = false;
        // Puts back the tint saved at Start, since the animator is stopped mid-play.
        GetComponent<SpriteRenderer>().color = originalColor;

        Game.LoadThatScene(6);
    }

    private void Start()
    {
        GetComponent<SpriteRenderer>().color = ChangeOverworldColor.tileColor;
        originalColor = ChangeOverworldColor.tileColor;
    }

    private void Update()
    {
        if (startChange)
        {
            if (SceneManager.GetActiveScene().buildIndex == 3)
            {
                StartCoroutine(FadeSprite());
                // Cleared at once, so the fade starts only once per request.
                startChange = false;
            }
        }
    }

    IEnumerator FadeSprite()
    {
        Instantiate(blackSquare, transform.position, Quaternion.identity);
        // WaitForSeconds uses scaled time, so this wait stalls while the game is paused.
        yield return new WaitForSeconds(0.75f);
        GetComponent<SpriteRenderer>().sprite = newSprite;
        GetComponent<SpriteRenderer>().color = originalColor;
    }
}
