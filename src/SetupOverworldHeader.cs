/*
 * Fills the header texts once from Game stats: HP is truncated to whole numbers and damage is
 * rounded.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetupOverworldHeader : MonoBehaviour
{
    public Text hpText, DmgText, lvlText, worldText;

    private void Start()
    {
        hpText.text = "" + (int)Game.playerHP + " / " + (int)Game.playerMaxHP;
        DmgText.text = "" + Mathf.Round(Game.playerDMG);
        lvlText.text = "" + Game.levelIndex;
        worldText.text = "" + Game.worldIndex;
    }

    private void Update()
    {
    }
}
