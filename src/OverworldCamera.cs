/*
 * Follows the player horizontally, aiming 2 units to its right, clamped between x 10.6667 and
 * 7.6667 left of the boss tile.
 */
using UnityEngine;

public class OverworldCamera : MonoBehaviour
{
    [SerializeField] float smoothness;

    private void Start()
    {
        transform.position = new Vector3(Mathf.Clamp(Game.overworldPlayerPos.x + 2, 10.6667f, Game.bossTilePos.x - 7.6667f), transform.position.y, transform.position.z);
    }
    private void Update()
    {
        float cameraX = transform.position.x;
        // Closes a deltaTime/smoothness share of the gap each frame, so a larger smoothness
        // follows more slowly.
        cameraX += (Game.overworldPlayerPos.x - transform.position.x + 2) * Time.deltaTime/smoothness;
        transform.position = new Vector3(Mathf.Clamp(cameraX, 10.6667f, Game.bossTilePos.x - 7.6667f), transform.position.y, transform.position.z);
    }
}
