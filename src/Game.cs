using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    // itemroomRNG and battleRNG are percent chances.
    public static int worldIndex, levelIndex, saveLocation, itemroomRNG, battleRNG;
    public static bool setupIsDone, isBoss;
    public static Vector3 overworldPlayerPos, bossTilePos;
    public static GameObject interactiveTileParent;
    public static float playerMaxHP, playerHP, playerDMG, playerRES;
    // All in percent but the sword's, which is flat damage.
    public static float swordCardDamageIncrease, shieldCardResIncrease, heartCardMaxHealthIncrease, heartCardHealthRegain, potionCardHealthRegain;

    static Game()
    {
        NewRun();
    }

    // Puts everything a run carries across scenes back to its starting value.
    public static void NewRun()
    {
        worldIndex = 1;
        levelIndex = 1;
        saveLocation = 0;
        itemroomRNG = 20;
        battleRNG = 50;
        setupIsDone = false;
        isBoss = false;
        // The cell left of the grid where the overworld scene places the player.
        overworldPlayerPos = new Vector3(0.5f, 6.5f, 0);
        playerMaxHP = 100;
        playerHP = 100;
        playerDMG = 10;
        playerRES = 0;
        swordCardDamageIncrease = 5;
        shieldCardResIncrease = 10;
        heartCardMaxHealthIncrease = 10;
        heartCardHealthRegain = 10;
        potionCardHealthRegain = 25;
        OverworldPlayer.shopTileIsSet = false;
        Shoppingspree.coinIndex = 0;
    }

    // Saves to the chosen slot, then opens a game scene: 0 overworld, 1 item room, 2 battle, 6 shop.
    public static void LoadThatScene(int index)
    {
        SaveSystem.SavePlayer(saveLocation);
        // The start and load screens come first among the build indices.
        SceneManager.LoadScene(index + 3);
    }
}
