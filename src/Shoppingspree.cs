/*
 * Runs the shop screen. Start gives each of four cards a price of 5 to 9 coins and shows the coin
 * count. Each button passes its card index to OnCardPress. An affordable card is paid for,
 * emptied, disabled and applied to Game stats; an unaffordable one turns its price red and flashes
 * a warning. Return sets ShopTile.startChange and loads scene 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Shoppingspree : MonoBehaviour
{
    /// <summary>
    /// Indexed like the card arrays: 0 sword, 1 shield, 2 heart, 3 potion.
    /// </summary>
    int[] prices = new int[4];

    [SerializeField] Button[] cardObjects;
    [SerializeField] Image[] cards;
    [SerializeField] Text[] priceTexts;
    [SerializeField] Text wallet;
    [SerializeField] Sprite emptyCard;
    [SerializeField] GameObject redFlash;
    [SerializeField] GameObject[] priceNotation;
    /// <summary>
    /// Static, so the coin count carries between scenes.
    /// </summary>
    public static int coinIndex;

    private void Start()
    {
        wallet.text = "" + coinIndex;
        for (int i = 0; i < 4; i++)
        {
            // The int upper bound is exclusive, so each price is 5 to 9.
            prices[i] = Random.Range(5, 10);
            priceTexts[i].text = "" + prices[i];
        }
    }

    public void OnSwordCardPress() { OnCardPress(0); }    
    public void OnShieldCardPress() { OnCardPress(1); }
    public void OnHeartCardPress() { OnCardPress(2); }
    public void OnPotionCardPress() {  OnCardPress(3); }

    public void Return()
    {
        ShopTile.startChange = true;
        Game.LoadThatScene(0);
    }

    private void OnCardPress(int whichCard)
    {
        if(coinIndex < prices[whichCard])
        {
            // The price stays red after the flash ends.
            priceTexts[whichCard].color = new Color(1, 0, 0, 1);
            StartCoroutine(RedFlash());
        }
        else
        {
            coinIndex -= prices[whichCard];
            Debug.Log(coinIndex);
            wallet.text = "" + coinIndex;
            cards[whichCard].sprite = emptyCard;
            CardEffects(whichCard);
            priceNotation[whichCard].SetActive(false);
            // Disabling the Button stops the same card from being bought again.
            cardObjects[whichCard].enabled = false;
        }
    }

    IEnumerator RedFlash()
    {
        redFlash.SetActive(true);
        yield return new WaitForSeconds(0.67f);
        redFlash.SetActive(false);
    }
    private void CardEffects(int whichCard)
    {
        switch (whichCard)
        {
            case 0:
                Game.playerDMG += Game.swordCardDamageIncrease;
                break;
            case 1:
                // The setting is a percentage, so a value of 10 adds 0.1 to resistance.
                Game.playerRES += Game.shieldCardResIncrease / 100f;
                break;
            case 2:
                // Max HP grows by a percentage first, then HP regains a share of the new max. For
                // example, max 100 with increase 20 and regain 10 becomes max 120, and HP rises by
                // 12, capped at 120.
                Game.playerMaxHP = Game.playerMaxHP + (Game.playerMaxHP * Game.heartCardMaxHealthIncrease / 100f);
                Game.playerHP = Mathf.Clamp(Game.playerHP + Game.playerMaxHP * Game.heartCardHealthRegain / 100f, 0, Game.playerMaxHP);
                break;
            case 3:
                // Heals a percentage of max HP without exceeding it.
                Game.playerHP = Mathf.Clamp(Game.playerHP + Game.playerMaxHP * Game.potionCardHealthRegain / 100f, 0, Game.playerMaxHP);
                break;
        }
    }
}
