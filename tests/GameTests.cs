/*
 * Plays the example through the Engine class as a player would. Helpers press keys or click
 * buttons and then run frames, and assertions read Game's statics, saved slots and objects found
 * by name. The constructor gives each test a temporary save folder, a new run and the start
 * screen. Positions are worked out from Game.bossTilePos, whose row is random, rather than written
 * as fixed numbers.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Plays the example's scenes. The engine's state is static, so one class runs the tests in turn.
public class GameTests
{
    public GameTests()
    {
        // A fresh temporary folder for each test means slots saved in one test never reach
        // another.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Scenes.Add();
        // Undoes what an earlier test left: the kept tile parent is marked for destruction, and
        // Game returns to a new run.
        StartAgain.LoadStartScreen();
        Engine.Load(0);
        Run();
    }

    [Fact]
    public void NewGameTakesTheFirstFreeSlotOrOneChosenToOverwrite()
    {
        // Slots 0 and 2 are filled with level 5, leaving slot 1 as the first free one.
        Game.levelIndex = 5;
        SaveSystem.SavePlayer(0);
        SaveSystem.SavePlayer(2);
        Game.levelIndex = 1;
        Game.playerHP = 42;
        Click("New game");
        Assert.Equal((3, 1, 42f), (Scene, Game.saveLocation, SaveSystem.LoadPlayer(1).hp));

        Escape();
        Click("Home");
        // With all three slots used, New game hides the normal buttons for the overwrite choice,
        // and the scene stays at 0.
        Click("New game");
        Assert.Equal((0, null), (Scene, Find("New game")));
        Escape();
        Assert.Null(Find("Slot 3"));
        Click("New game");
        Click("Slot 3");
        Assert.Equal((3, 2, 1), (Scene, Game.saveLocation, SaveSystem.LoadPlayer(2).level));
    }

    [Fact]
    public void TheOverworldBuildsATintedGridOnceAndItsHeader()
    {
        Game.levelIndex = 2;
        Game.worldIndex = 3;
        Game.itemroomRNG = 100;
        Game.playerHP = 55.9f;
        Game.playerDMG = 12.5f;
        Click("New game");
        InteractiveTile[] tiles = Tiles();
        // At levelIndex 2 the boss sits at x = 8 + 3 * (8 + 2) = 38, the last of 11 columns from 8
        // to 38. With 4 rows that is 44 cells: 43 tiles plus the boss.
        var grid = from i in Enumerable.Range(0, 11) from k in Enumerable.Range(0, 4) select (8f + 3 * i, 3f * k);
        Assert.Equal(grid.Order(), tiles.Select(t => t.transform.position).Append(Game.bossTilePos).Select(p => (p.x, p.y)).Order());
        Assert.All(tiles, t => Assert.Equal((Game.interactiveTileParent, "item room", (0.9, 0.8, 0.8)), (t.transform.parent.gameObject, Sprite(t), Rgb(t.GetComponent<SpriteRenderer>().color))));
        Assert.Equal((0.255, 0.155, 0.155), Rgb(Find("Header").GetComponent<Image>().color));
        Assert.Equal((0.778, 0.778, 0.778), Rgb(Find("HP background").GetComponent<Image>().color));
        Assert.Equal(("55 / 100", "12", "2", "3"), (TextOf("HP"), TextOf("DMG"), TextOf("Level"), TextOf("World")));

        Game.LoadThatScene(0);
        Run();
        Assert.Equal(tiles, Tiles());
    }

    [Fact]
    public void WalkingMovesACellWithinTheClampsUnderAFollowingCamera()
    {
        Click("New game");
        Keys("SSSSSSSSA");
        // Six S steps reach y 0.5. The last two S presses and the A are stopped at the lower-left
        // cell.
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), Player);
        Keys("WWWWWWWWWWWWW" + new string('D', 40));
        // At level 1 the boss is at x 35, so the walk right stops at 37.5 and the camera at 35 −
        // 7.6667 = 27.3333.
        Assert.Equal(new Vector3(Game.bossTilePos.x + 2.5f, 11.5f, 0), Player);
        Assert.Equal(Game.bossTilePos.x - 7.6667f, Camera);
        Keys(new string('A', 20));
        Assert.InRange(Camera, 19.4f, 19.6f);

        Game.LoadThatScene(0);
        Run();
        // 37.5 minus twenty steps left is 17.5, and Game.overworldPlayerPos brings the player back
        // there.
        Assert.Equal(new Vector3(17.5f, 11.5f, 0), Player);
    }

    [Theory]
    [InlineData(100, 4)]
    [InlineData(0, 5)]
    public void SteppingOntoATileOpensItsRoomAndTurnsItsBoxOff(int itemroomRNG, int scene)
    {
        // Item rooms made certain give scene 4; with none, and battles certain, the battle, 5,
        // opens. isBoss starts true to show that a plain tile clears it.
        Game.itemroomRNG = itemroomRNG;
        Game.battleRNG = 100;
        Game.isBoss = true;
        Click("New game");
        // Eight steps right take the player from x 0.5 to 8.5, onto the first column's tile in row
        // 6.
        Keys("DDDDDDDD");
        // The tile at (8, 6).
        Assert.Equal((scene, false, false), (Scene, Game.isBoss, Tiles()[2].GetComponent<BoxCollider2D>().enabled));
    }

    [Fact]
    public void SteppingOntoTheBossTileOpensTheBossBattle()
    {
        Click("New game");
        Vector3 boss = Game.bossTilePos;
        Assert.DoesNotContain(Tiles(), t => t.transform.position == boss);
        // The walk goes up into the free row 7.5 and along it to the tile-free column right of the
        // boss. From there it goes down to the boss's row, then one step left onto the boss.
        WalkTo(0.5f, 7.5f);
        WalkTo(boss.x + 1.5f, boss.y + 0.5f);
        WalkTo(boss.x + 0.5f, boss.y + 0.5f);
        Assert.Equal((5, true), (Scene, Game.isBoss));
    }

    [Fact]
    public void TheShopTileAppearsNearTheBossInTheTilesTintAndOpensTheShop()
    {
        Game.worldIndex = 2;
        ShopTile shop = BringOutTheShopTile();
        InteractiveTile[] column = Tiles().Where(t => t.transform.position.x == 8).ToArray();
        Assert.Equal(3, column.Length);
        Assert.All(column, t => Assert.Equal(Rgb(t.GetComponent<SpriteRenderer>().color), Rgb(shop.GetComponent<SpriteRenderer>().color)));
        EnterShop(shop);
        Assert.Equal(9, Scene);
    }

    [Fact]
    public void CardsCostTheirPriceOnceAndReturningMarksTheShopUsed()
    {
        Shoppingspree.coinIndex = 40;
        ShopTile shop = BringOutTheShopTile();
        EnterShop(shop);
        int[] prices = new[] { "Sword", "Shield", "Heart", "Potion" }.Select(card => int.Parse(TextOf(card + " price"))).ToArray();
        Assert.All(prices, price => Assert.InRange(price, 5, 9));
        Assert.Equal("40", TextOf("Wallet"));
        Game.playerHP = 50;
        Click("Sword");
        Click("Sword");
        Click("Shield");
        Click("Heart");
        // DMG 10 + 5 counts only one sword, and the shield's 10% gives RES 0.1. The heart lifts
        // max HP 100 by 10% to 110 and restores 10% of that, so HP 50 + 11 = 61.
        Assert.Equal((40 - prices[0] - prices[1] - prices[2], 15f, 0.1f, 110f, 61f), (Shoppingspree.coinIndex, Game.playerDMG, Game.playerRES, Game.playerMaxHP, Game.playerHP));
        Assert.Equal(("empty card", null), (Find("Sword").GetComponent<Image>().sprite.name, Find("Sword price")));

        // One coin short of the potion: the price turns red, nothing is spent, and the red flash
        // shows for half a second.
        Shoppingspree.coinIndex = prices[3] - 1;
        Click("Potion", 0.5f);
        Assert.Equal((new Color(1, 0, 0, 1), prices[3] - 1), (Find("Potion price").GetComponent<Text>().color, Shoppingspree.coinIndex));
        Assert.NotNull(Find("Red flash"));
        Run(0.5f);
        Assert.Null(Find("Red flash"));
        Shoppingspree.coinIndex = 9;
        Game.playerHP = 100;
        // The potion's 25% of 110 is 27.5, but HP 100 stops at the 110 maximum.
        Click("Potion");
        Assert.Equal(110, Game.playerHP);

        Click("Return", 0.5f);
        Assert.Equal(shop.transform.position, Find("Black square").transform.position);
        Assert.Equal("shop", Sprite(shop));
        Run(0.5f);
        Assert.Equal("used shop", Sprite(shop));
    }

    [Fact]
    public void EscapePausesUntilResumedAndItsMenuGoesHomeOrQuits()
    {
        Click("New game");
        Escape();
        Keys("W");
        Assert.Equal((0f, 6.5f), (Time.timeScale, Player.y));
        // A second Escape resumes without the menu; then one W moves the player from 6.5 to 7.5.
        Escape();
        Keys("W");
        Assert.Equal((1f, 7.5f), (Time.timeScale, Player.y));
        Escape();
        Click("Resume");
        Assert.Equal((1f, null), (Time.timeScale, Find("Pause menu")));
        Escape();
        Click("Quit");
        Assert.True(Engine.quit);
        Engine.quit = false;
        Click("Home");
        Assert.Equal((1f, 0), (Time.timeScale, Scene));
        Click("Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LoadGameContinuesASavedSlotAndStaysOnAnEmptyOne()
    {
        Game.levelIndex = 2;
        Game.playerHP = 70;
        Game.playerDMG = 15;
        SaveSystem.SavePlayer(1);
        Game.NewRun();
        Click("Load game");
        // The Slot 1 button reads index 0, which is empty in this fresh save folder, so the load
        // screen stays.
        Click("Slot 1");
        Assert.Equal(1, Scene);
        Click("Slot 2");
        Assert.Equal((3, 1), (Scene, Game.saveLocation));
        Assert.Equal(11, Tiles().Select(t => t.transform.position.x).Distinct().Count());
        Assert.Equal(("70 / 100", "15", "2"), (TextOf("HP"), TextOf("DMG"), TextOf("Level")));
    }

    [Fact]
    public void HomeStartsANewRun()
    {
        BringOutTheShopTile();
        Game.playerDMG = 99;
        Escape();
        Click("Home");
        Click("New game");
        Assert.Empty(Object.FindObjectsOfType<ShopTile>());
        // Back at level 1 the boss takes x 35, the last of 10 columns, so 40 cells leave 39 tiles.
        Assert.Equal(39, Tiles().Length);
        Assert.Equal(new Vector3(0.5f, 6.5f, 0), Player);
        Assert.Equal(("100 / 100", "10"), (TextOf("HP"), TextOf("DMG")));
    }

    static InteractiveTile[] Tiles() => Object.FindObjectsOfType<InteractiveTile>();
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static Vector3 Player => Find("Player").transform.position;
    static float Camera => Find("Camera").transform.position.x;

    static GameObject Find(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    static string Sprite(Component c) => c.GetComponent<SpriteRenderer>().sprite.name;
    static (double, double, double) Rgb(Color c) => (Math.Round(c.r, 3), Math.Round(c.g, 3), Math.Round(c.b, 3));

    static void Run(float seconds = 1)
    {
        for (int i = 0; i < seconds * 60; i++) Engine.Frame();
    }

    static void Click(string button, float seconds = 1)
    {
        Assert.True(Engine.Click(button));
        Run(seconds);
    }

    static void Escape()
    {
        Engine.Press(KeyCode.Escape);
        Run();
    }

    // A key a frame, then a second.
    static void Keys(string keys)
    {
        foreach (char key in keys)
        {
            Engine.Press(Enum.Parse<KeyCode>(key.ToString()));
            Engine.Frame();
        }
        Run();
    }

    // Across first, then up or down.
    static void WalkTo(float x, float y)
    {
        // This starts from Game.overworldPlayerPos, so that value must follow the player step by
        // step.
        Vector3 from = Game.overworldPlayerPos;
        Keys(new string(x > from.x ? 'D' : 'A', (int)Math.Abs(x - from.x)) + new string(y > from.y ? 'W' : 'S', (int)Math.Abs(y - from.y)));
    }

    // Along the free row between the tiles' rows 6 and 9, up to 3 units before the boss tile.
    static ShopTile BringOutTheShopTile()
    {
        Click("New game");
        WalkTo(0.5f, 7.5f);
        WalkTo(Game.bossTilePos.x - 3.5f, 7.5f);
        // At boss x − 3.5 there is no shop yet; the one step to boss x − 2.5 brings it out.
        Assert.Empty(Object.FindObjectsOfType<ShopTile>());
        Keys("D");
        return Object.FindObjectsOfType<ShopTile>().Single();
    }

    static void EnterShop(ShopTile shop)
    {
        float y = shop.transform.position.y + 0.5f;
        // Column 9 lies between tile columns 8 and 11, so the walk there and along it touches no
        // tile. The step left then lands on the shop.
        WalkTo(9.5f, y);
        WalkTo(8.5f, y);
    }
}
