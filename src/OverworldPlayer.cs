/*
 * Moves the player one unit per W, A, S or D press while not paused, storing each position in
 * Game.overworldPlayerPos so it can be restored on return. Once the player comes within 3 units of
 * the boss tile's x, a shop tile is placed at x 8 on a random row. Its position goes into static
 * fields that InteractiveTile checks.
 */
using UnityEngine;

public class OverworldPlayer : MonoBehaviour
{
    [SerializeField] GameObject shopTile;

    public static bool shopTileIsSet;
    public static Vector3 shopTilePosition;

    private void Start()
    {
        // Before setup the scene's own placement is kept; after it, the player returns to the
        // stored position.
        if (Game.setupIsDone)
        {
            transform.position = Game.overworldPlayerPos;
        }
    }
    private void Update()
    {
        if (!Pause.isPaused) Walk();

        if (!shopTileIsSet && transform.position.x >= Game.bossTilePos.x - 3)
        {
            // Range(0, 4) gives 0 to 3, so the height is 0, 3, 6 or 9, one of the four tile rows
            // SetupOverworld lays out.
            float chosenHeight = 3 * Random.Range(0, 4);
            shopTilePosition = Instantiate(shopTile, new Vector3(8, chosenHeight, 0), Quaternion.identity, Game.interactiveTileParent.transform).transform.position;
            // Static, so it stays set across scene loads and the shop is placed only once; its
            // parent container is kept across loads too.
            shopTileIsSet = true;
        }
    }

    private void Walk()
    {
        Vector3 oldPos = transform.position;

        // Only one key is handled per frame, checked in the order W, S, A, D.
        if (Input.GetKeyDown(KeyCode.W)) //walk up
        {
            Vector3 newPos = oldPos + new Vector3(0, 1, 0);
            // The clamp keeps height within 0.5 to 11.5, around the four rows.
            Game.overworldPlayerPos = new Vector3(newPos.x, Mathf.Clamp(newPos.y, 0.5f, 11.5f), newPos.z);
            transform.position = Game.overworldPlayerPos;
        }
        else if (Input.GetKeyDown(KeyCode.S)) //walk down  
        {
            Vector3 newPos = oldPos + new Vector3(0, -1, 0);
            Game.overworldPlayerPos = new Vector3(newPos.x, Mathf.Clamp(newPos.y, 0.5f, 11.5f), newPos.z);
            transform.position = Game.overworldPlayerPos;
        }
        else if (Input.GetKeyDown(KeyCode.A)) //walk left
        {
            Vector3 newPos = oldPos + new Vector3(-1, 0, 0);
            // x may run up to 2.5 past the boss tile.
            Game.overworldPlayerPos = new Vector3(Mathf.Clamp(newPos.x, 0.5f, Game.bossTilePos.x + 2.5f), newPos.y, newPos.z);
            transform.position = Game.overworldPlayerPos;
        }
        else if (Input.GetKeyDown(KeyCode.D)) //walk right
        {
            Vector3 newPos = oldPos + new Vector3(1, 0, 0);
            Game.overworldPlayerPos = new Vector3(Mathf.Clamp(newPos.x, 0.5f, Game.bossTilePos.x + 2.5f), newPos.y, newPos.z);
            transform.position = Game.overworldPlayerPos;
        }
    }
}
