using UnityEngine;

public class LoadGame : MonoBehaviour
{
    public void LoadSlot1() { Load(0); }
    public void LoadSlot2() { Load(1); }
    public void LoadSlot3() { Load(2); }

    void Load(int slot)
    {
        PlayerSave save = SaveSystem.LoadPlayer(slot);
        // An empty slot leaves the screen as it is; LoadPlayer has logged it.
        if (save == null) return;

        Game.levelIndex = save.level;
        Game.worldIndex = save.world;
        Game.playerMaxHP = save.maxHp;
        Game.playerHP = save.hp;
        Game.playerDMG = save.dmg;
        Game.playerRES = save.res;
        Game.saveLocation = slot;
        Game.LoadThatScene(0);
    }
}
