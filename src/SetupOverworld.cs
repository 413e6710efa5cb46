/*
 * Lays out the tile grid once. The first Start spawns interactive tiles under the kept container
 * and sets Game.setupIsDone, so later loads skip setup.
 */
using System.Collections;
using UnityEngine;

public class SetupOverworld : MonoBehaviour
{
    int amountOfTilesX, amountOfTilesY;
    [SerializeField] GameObject interactiveTile, keepTiles;

    private void Start()
    {
        if (!Game.setupIsDone)
        {
            // Level 3 gives 12 columns of 4 rows, which is 48 tiles.
            amountOfTilesX = 9 + Game.levelIndex;
            amountOfTilesY = 4;

            StartCoroutine(SummonTiles());
            Game.setupIsDone = true;
        }
    }

    IEnumerator SummonTiles()
    {         
        for (int i = 0; i < amountOfTilesX; i++)
        {
            for (int k = 0; k < amountOfTilesY; k++)
            {
                // Tiles sit 3 units apart from x 8, y 0, the same cells the shop tile picks from.
                int posX = 8 + 3 * i;
                int posY = 3 * k;
                Vector3 pos = new Vector3(posX, posY, 0);
                Instantiate(interactiveTile, pos, Quaternion.identity, keepTiles.transform);
            }

            // Spawns one column per frame rather than all at once.
            yield return null;
        }
    }
}
