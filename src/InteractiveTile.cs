/*
 * Each overworld tile decides at Start whether it is an item room, showing sprite 1 if so and
 * sprite 0 otherwise, and tints itself. Entering it loads scene 1 for an item room, or scene 2
 * with a Game.battleRNG percent chance. A tile on the boss or shop position removes itself.
 */
using UnityEngine;

public class InteractiveTile : MonoBehaviour
{
    [SerializeField] Sprite[] sprite;

    private bool isItemRoom;

    private void Start()
    {
        if (transform.position == Game.bossTilePos) Destroy(gameObject);

        // Range(0, 100) returns 0 to 99, so itemroomRNG is the chance in percent.
        if (Random.Range(0, 100) < Game.itemroomRNG)
        {
            GetComponent<SpriteRenderer>().sprite = sprite[1];
            isItemRoom = true;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = sprite[0];
            isItemRoom = false;
        }

        // Same formula as ChangeOverworldColor.tileColor, so plain tiles match the boss and shop
        // tiles.
        Color newColor = new Color(1 - (Game.worldIndex - 1f) * 0.05f, 1 - (Game.levelIndex - 1f) * 0.1f - (Game.worldIndex - 1f) * 0.05f, 1 - (Game.levelIndex - 1f) * 0.1f - (Game.worldIndex - 1f) * 0.05f, 1);
        GetComponent<SpriteRenderer>().color = newColor;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Turned off before any roll, so each tile triggers at most once; a tile that rolled no
        // battle does nothing when entered again.
        GetComponent<BoxCollider2D>().enabled = false;

        if (isItemRoom)
        {
            Game.isBoss = false;
            Game.LoadThatScene(1);
        }
        else
        {
            if (Random.Range(0, 100) < Game.battleRNG)
            {
                Game.isBoss = false;
                Game.LoadThatScene(2);
            }
        }
    }

    private void Update()
    {
        // The shop tile lands on a grid cell, so the plain tile under it is removed once that
        // position is set.
        if (OverworldPlayer.shopTileIsSet && transform.position == OverworldPlayer.shopTilePosition) Destroy(gameObject);
    }
}
