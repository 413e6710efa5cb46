/*
 * Builds the registered scenes from code. Add maps build indices to builder methods, and
 * Engine.Load runs the chosen builder. Each builder creates objects, attaches the game's
 * components, wires buttons to handlers and fills private fields through Set. Builders run while
 * the engine is loading, so no Awake fires until the whole scene exists. Prefabs come from
 * Engine.Prefab and stay outside the scene, and the helpers at the end keep naming, parenting and
 * box sizes the same across builders.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The scenes by build index, put together as the engine's scene files would hold them. The item
// room (4) and the battle (5) are empty.
public static class Scenes
{
    public static void Add()
    {
        Engine.scenes[0] = StartScreen;
        Engine.scenes[1] = LoadScreen;
        // Game.LoadThatScene adds 3 to its index, so the overworld (0) opens 3 and the shop (6)
        // opens 9. An index with no builder builds nothing.
        Engine.scenes[3] = Overworld;
        Engine.scenes[9] = Shop;
    }

    static void StartScreen()
    {
        GameObject screen = Make("Start screen");
        StartGame start = screen.AddComponent<StartGame>();
        GameObject normal = Make("Normal buttons");
        Button("New game", start.StartScene, normal);
        Button("Load game", start.LoadLoadScene, normal);
        Button("Quit", screen.AddComponent<QuitGame>().Quit, normal);
        GameObject slots = Make("Override save buttons");
        Button("Slot 1", start.SaveSlot1, slots);
        Button("Slot 2", start.SaveSlot2, slots);
        Button("Slot 3", start.SaveSlot3, slots);
        // The slot buttons start hidden: a click on one still finds it but does nothing while this
        // parent is inactive.
        slots.SetActive(false);
        Set(start, "normalButtons", normal);
        Set(start, "overrideSaveButtons", slots);
    }

    static void LoadScreen()
    {
        LoadGame load = Make("Load screen").AddComponent<LoadGame>();
        Button("Slot 1", load.LoadSlot1);
        Button("Slot 2", load.LoadSlot2);
        Button("Slot 3", load.LoadSlot3);
    }

    static void Overworld()
    {
        GameObject tiles = Make("Tiles");
        tiles.AddComponent<KeepTiles>();
        // A prefab gets no Awake, Start or Update and is never found; only copies made with
        // Instantiate join the scene.
        GameObject tile = Engine.Prefab("Tile");
        Tile(tile, "tile");
        Set(tile.AddComponent<InteractiveTile>(), "sprite", new[] { Art("tile"), Art("item room") });
        SetupOverworld setup = Make("Setup").AddComponent<SetupOverworld>();
        Set(setup, "interactiveTile", tile);
        Set(setup, "keepTiles", tiles);

        GameObject blackSquare = Engine.Prefab("Black square");
        blackSquare.AddComponent<SpriteRenderer>().sprite = Art("black square");
        GameObject shopTile = Engine.Prefab("Shop tile");
        Tile(shopTile, "shop");
        shopTile.AddComponent<Animator>();
        ShopTile shop = shopTile.AddComponent<ShopTile>();
        Set(shop, "blackSquare", blackSquare);
        Set(shop, "newSprite", Art("used shop"));

        GameObject player = Make("Player");
        // This matches the starting Game.overworldPlayerPos, the cell left of the grid in row 6.
        player.transform.position = new Vector3(0.5f, 6.5f, 0);
        player.AddComponent<SpriteRenderer>().sprite = Art("player");
        player.AddComponent<BoxCollider2D>().size = new Vector3(0.9f, 0.9f, 0);
        // This is the scene's only Rigidbody2D, so only overlaps that include the player raise
        // OnTriggerEnter2D; tiles touching tiles never do.
        player.AddComponent<Rigidbody2D>();
        Set(player.AddComponent<OverworldPlayer>(), "shopTile", shopTile);
        GameObject camera = Make("Camera");
        // y and z show the 12 rows.
        camera.transform.position = new Vector3(10.6667f, 6, -10);
        Set(camera.AddComponent<OverworldCamera>(), "smoothness", 0.2f);
        GameObject boss = Make("Boss tile");
        boss.AddComponent<BossTile>();

        GameObject header = Make("Header");
        ChangeOverworldColor colors = header.AddComponent<ChangeOverworldColor>();
        colors.background = Make("Background").AddComponent<SpriteRenderer>();
        // Tile runs after BossTile is added, so the boss gets its box and renderer within the same
        // build, before any Awake.
        colors.bossTile = Tile(boss, "boss");
        colors.header = header.AddComponent<Image>();
        colors.hpBackground = Make("HP background").AddComponent<Image>();
        colors.dmgBackground = Make("DMG background").AddComponent<Image>();
        colors.worldBackground = Make("World background").AddComponent<Image>();
        colors.levelBackground = Make("Level background").AddComponent<Image>();
        SetupOverworldHeader texts = header.AddComponent<SetupOverworldHeader>();
        texts.hpText = Make("HP").AddComponent<Text>();
        texts.DmgText = Make("DMG").AddComponent<Text>();
        texts.lvlText = Make("Level").AddComponent<Text>();
        texts.worldText = Make("World").AddComponent<Text>();

        Pause pause = header.AddComponent<Pause>();
        GameObject menu = Make("Pause menu");
        Button("Resume", pause.Resume, menu);
        Button("Home", pause.ReturnHome, menu);
        Button("Quit", header.AddComponent<QuitGame>().Quit, menu);
        menu.SetActive(false);
        Set(pause, "pauseMenu", menu);
    }

    static void Shop()
    {
        Shoppingspree shop = Make("Shop").AddComponent<Shoppingspree>();
        string[] names = { "Sword", "Shield", "Heart", "Potion" };
        Action[] presses = { shop.OnSwordCardPress, shop.OnShieldCardPress, shop.OnHeartCardPress, shop.OnPotionCardPress };
        // names and presses pair up by index, so card i's button calls press i. Reordering one
        // array without the other swaps the handlers.
        Button[] buttons = names.Select((name, i) => Button(name, presses[i])).ToArray();
        // Each price object is a child of its card's button, so when the button goes, its price
        // goes with it.
        GameObject[] notations = names.Select((name, i) => Make(name + " price", buttons[i].gameObject)).ToArray();
        Set(shop, "cardObjects", buttons);
        Set(shop, "cards", buttons.Select(b => Card(b.gameObject)).ToArray());
        Set(shop, "priceTexts", notations.Select(n => n.AddComponent<Text>()).ToArray());
        Set(shop, "priceNotation", notations);
        Set(shop, "wallet", Make("Wallet").AddComponent<Text>());
        Set(shop, "emptyCard", Art("empty card"));
        GameObject redFlash = Make("Red flash");
        redFlash.AddComponent<Image>().color = new Color(1, 0, 0, 0.5f);
        redFlash.SetActive(false);
        Set(shop, "redFlash", redFlash);
        Button("Return", shop.Return);
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        // Without a parent the object stays a scene root, where the constructor put it. Setting a
        // parent takes it off the roots.
        if (parent != null) made.transform.parent = parent.transform;
        return made;
    }

    static Button Button(string name, Action onClick, GameObject parent = null)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    static Image Card(GameObject button)
    {
        Image card = button.AddComponent<Image>();
        card.sprite = Art(button.name + " card");
        return card;
    }

    // Blank placeholder art, known by its name.
    static Sprite Art(string name) => new Sprite { name = name };

    // Sets a serialized field by name, as the engine's serializer does.
    static void Set(object target, string field, object value)
    {
        // Only non-public instance fields are found. A misspelled or public field makes GetField
        // return null, and the build throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // A tile at (x, y) covers the cell to its upper right; a little under a unit keeps neighbours apart.
    static SpriteRenderer Tile(GameObject tile, string art)
    {
        BoxCollider2D box = tile.AddComponent<BoxCollider2D>();
        // The offset centres the box on the cell. A tile at (8, 6) is tested at (8.5, 6.5), where
        // the player stands after eight steps right from x 0.5.
        box.offset = new Vector3(0.5f, 0.5f, 0);
        // Two 0.9 boxes overlap only when their centres are under 0.9 apart, so a player one unit
        // away from a tile triggers nothing.
        box.size = new Vector3(0.9f, 0.9f, 0);
        SpriteRenderer renderer = tile.AddComponent<SpriteRenderer>();
        renderer.sprite = Art(art);
        return renderer;
    }
}
