/*
 * Saves and loads level, world and player stats as JSON in numbered slot files under
 * Application.persistentDataPath. PlayerSave copies the current Game values when constructed, so
 * SavePlayer writes whatever they hold at that moment.
 */
using System.IO;
using UnityEngine;

[System.Serializable]
public class PlayerSave
{
    public int level, world;
    public float maxHp, hp, dmg, res;

    public PlayerSave()
    {
        level = Game.levelIndex;
        world = Game.worldIndex;

        maxHp = Game.playerMaxHP;
        hp = Game.playerHP;
        dmg = Game.playerDMG;
        res = Game.playerRES;
    }
}

public static class SaveSystem
{
    public static void SavePlayer(int where)
    {
        // Slot 2 maps to Saved_Game2.sav; StartGame checks the same names for slots 0 to 2.
        string path = Application.persistentDataPath + "/Saved_Game" + where + ".sav";

        PlayerSave data = new PlayerSave();

        // Replaces any earlier save in this slot.
        File.WriteAllText(path, JsonUtility.ToJson(data));
    }

    public static PlayerSave LoadPlayer(int where)
    {
        string path = Application.persistentDataPath + "/Saved_Game" + where + ".sav";
        if (File.Exists(path))
        {
            return JsonUtility.FromJson<PlayerSave>(File.ReadAllText(path));
        }
        else
        {
            Debug.LogError("Couldn't find save");
            // A missing slot yields null, which callers must check.
            return null;
        }
    }
}
