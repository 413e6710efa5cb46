/*
 * Tints the overworld by progress. Awake derives three colours from Game.worldIndex and
 * Game.levelIndex, and Start paints the boss tile, the header and the four number backgrounds with
 * them. The tile colour is static so ShopTile can read it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeOverworldColor : MonoBehaviour
{
    public SpriteRenderer background, interactiveTile, bossTile;
    public Image header, hpBackground, dmgBackground, worldBackground, levelBackground;
    public static Color tileColor;
    private Color headerColor, numberBackgroundColor;

    private void Awake()
    {
        // Red drops 0.05 per world; green and blue drop 0.1 per level plus 0.05 per world. For
        // example, world 2, level 3 gives (0.95, 0.75, 0.75).
        tileColor = new Color(1 - (Game.worldIndex - 1f) * 0.05f, 1 - (Game.levelIndex - 1f) * 0.1f - (Game.worldIndex - 1f) * 0.05f, 1 - (Game.levelIndex - 1f) * 0.1f - (Game.worldIndex - 1f) * 0.05f, 1);
        headerColor = new Color((float)65/255, (float)65/255 - (Game.levelIndex - 1f) * 0.1f, (float)65/255 - (Game.levelIndex - 1f) * 0.1f, 1);
        // A grey that darkens by one ninth per world, so world 4 gives about 0.67 on each channel.
        numberBackgroundColor = new Color(1 - (Game.worldIndex - 1f) * (float)1/9, 1 - (Game.worldIndex - 1f) * (float)1/9, 1 - (Game.worldIndex - 1f) * (float)1/9, 1);
    }

    private void Start()
    {
        bossTile.color = tileColor;
        header.color = headerColor;
        hpBackground.color = numberBackgroundColor;
        dmgBackground.color = numberBackgroundColor;
        worldBackground.color = numberBackgroundColor;
        levelBackground.color = numberBackgroundColor;
    }
}
