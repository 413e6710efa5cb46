using UnityEngine;

public class BossTile : MonoBehaviour
{
    private void Awake()
    {
        // Placed before any Start reads it, and once a grid, so it stays while the grid is kept.
        if (!Game.setupIsDone)
        {
            // The grid's last column, in one of the four rows 0, 3, 6 or 9.
            Game.bossTilePos = new Vector3(8 + 3 * (8 + Game.levelIndex), 3 * Random.Range(0, 4), 0);
        }
        transform.position = Game.bossTilePos;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        GetComponent<BoxCollider2D>().enabled = false;
        Game.isBoss = true;
        Game.LoadThatScene(2);
    }
}
