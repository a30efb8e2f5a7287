/*
 * Tests a shop menu scene that is built in code. Shop builds the scene's buttons, labels, dressing
 * component and menu components, then runs one frame. Tap clicks a button and advances a frame.
 * The assertions read PlayerPrefs, GUI alpha, labels and textures. Each test calls Play.Fresh
 * first and seeds any prefs before Shop, because Start reads them. The static dress field is only
 * set by Shop, so tests touch it after Shop.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static gameEnum;
using static Scenes;
using static UnityEngine.PlayerPrefs;

public class ShopTests
{
    /// <summary>
    /// Prefixes of the item button names, so "Helmet4" is the fourth button in the Helmet row.
    /// </summary>
    static readonly string[] Rows = { "Bike", "Helmet", "Jacket", "Pack", "Paint" };
    /// <summary>
    /// PlayerPrefs keys of the nine-character unlock strings, one character per item, with '1' for
    /// owned; on a first run only the first item is owned.
    /// </summary>
    static readonly string[] Unlocks = { Bikesunlocked, Helmetsunlocked, Jerseyunlocked, Packsunlocked, Trouserunlocked };
    /// <summary>
    /// Set inside Shop; the tests compare the worn textures against its arrays.
    /// </summary>
    static Helmetchange dress;

    // The old menu's scene as its scene file holds it; its first frame runs Start.
    static void Shop()
    {
        Host.Build(() =>
        {
            // Thirteen level buttons along y 0.9, with Level i at x = 0.07 * i, so Level1 sits at
            // 0.07.
            for (int i = 1; i <= 13; i++) Button("Level" + i, i * 0.07f, 0.9f);
            // Five rows of nine item buttons; row r sits at y 0.1 * (r + 1), so Paint is at 0.5
            // and Bike5 is at x 0.5.
            for (int r = 0; r < 5; r++) for (int i = 1; i <= 9; i++) Button(Rows[r] + i, i * 0.1f, 0.1f * (r + 1));
            Button("Buy", 0.95f, 0.7f);
            Add<GUIText>(Make("Cost")); Add<GUIText>(Make("Earnedcash"));
            Add<GUITexture>(Make("Bikedetails"));
            Make("BikeBody"); Make("Bikeparticlepos").transform.position = new Vector3(2, 3, 0);
            var h = Make("Helmetobj");
            // Each slot gets nine separate textures and its own renderer on a child of Helmetobj.
            dress = Add<Helmetchange>(h, c =>
            {
                c.helmets = Art(); c.jerseys = Art(); c.packs = Art(); c.paints = Art();
                c.helmetRenderer = Part("Head", h); c.jerseyRenderer = Part("Body", h);
                c.packRenderer = Part("Back", h); c.paintRenderer = Part("Legs", h);
            });
            Add<Menu_Vallavex>(Make("Vallavex"), v =>
            {
                v.levelSelection = Make("LevelSelection");
                // Starts 1.5 below LevelSelection; picking a level should swap the two heights.
                v.upgradePage = Make("UpgradePage"); v.upgradePage.transform.position = new Vector3(0, -1.5f, 0);
            });
            Add<AudioSource>(Make("Menu")).gameObject.AddComponent<Menu_OLD>();
        });
        Host.Frame();
    }

    /// <summary>
    /// The 40 by 40 inset is why Tap clicks 20 pixels in from the rect's corner, at its centre.
    /// </summary>
    static void Button(string name, float x, float y) => Add<GUITexture>(Make(name), g =>
    { g.transform.position = new Vector3(x, y, 0); g.pixelInset = new Rect(0, 0, 40, 40); });
    /// <summary>
    /// Nine distinct textures per slot, so Assert.Same can tell which item is worn.
    /// </summary>
    static Texture[] Art() => Enumerable.Range(0, 9).Select(_ => (Texture)new Texture2D(4, 4)).ToArray();
    static Renderer Part(string name, GameObject h) => Add<MeshRenderer>(Make(name, h));

    // The player clicks the button.
    static void Tap(string name) { var r = GuiTexture(name).GetScreenRect(); Host.Click(new Vector2(r.x + 20, r.y + 20)); Host.Frame(); }
    static GUITexture GuiTexture(string name) => Play.Find<GUITexture>(name);
    static float Alpha(string name) => GuiTexture(name).color.a;
    static string Text(string name) => Play.Find<GUIText>(name).text;
    /// <summary>
    /// "BUY" means the selected item can be bought; "Available" means it is owned.
    /// </summary>
    static string BuyArt => GuiTexture("Buy").texture.name;
    static void Owned() { Assert.Equal("", Text("Cost")); Assert.Equal("Available", BuyArt); }
    static Texture Worn(Renderer r) => r.material.mainTexture;
    /// <summary>
    /// Reads the pref itself, whereas Text("Earnedcash") reads the label.
    /// </summary>
    static int Cash => GetInt(Earnedcash);

    [Fact]
    public void StartSetsFirstRunDefaultsAndFadesTheLocks()
    {
        Play.Fresh();
        Shop();
        // The alpha checks run after 1.1 seconds of frames.
        Host.Run(1.1f);
        Assert.True(HasKey(Score) && HasKey(Earnedcash));
        Assert.Equal(1, GetInt(LevelsUnlocked));
        Assert.All(Unlocks, k => Assert.Equal("100000000", GetString(k)));
        Assert.All(new[] { Likeus, Share, Download, Booster, Pro, Super, Mega }, k => Assert.Equal("false", GetString(k)));
        Assert.Equal("0", Text("Earnedcash"));
        Owned();
        Assert.Equal(1f, Alpha("Level1")); Assert.Equal(0.3f, Alpha("Level2"), 3);
        Assert.All(Rows, r => { Assert.Equal(1f, Alpha(r + 1)); Assert.Equal(0.3f, Alpha(r + 2), 3); Assert.Equal(0.3f, Alpha(r + 9), 3); });
    }

    [Fact]
    public void StartKeepsSavedProgress()
    {
        Play.Fresh();
        // LevelsData 3 should leave Level3 bright and Level4 faded; the 700 coins from
        // StoreManager must show up under Earnedcash.
        SetInt(StoreManager.LevelsData, 3); StoreManager.AddCoins(700, true); // what the race won
        // "110000001" owns helmets 1, 2 and 9, so Helmet2 stays bright and Helmet3 fades.
        SetString(Helmetsunlocked, "110000001"); SetString(Likeus, "true");
        Shop();
        Host.Run(1.1f);
        Assert.Equal("700", Text("Earnedcash")); Assert.Equal(700, Cash);
        Assert.Equal("110000001", GetString(Helmetsunlocked));
        Assert.Equal("true", GetString(Likeus));
        Assert.Equal(1f, Alpha("Level3")); Assert.Equal(0.3f, Alpha("Level4"), 3);
        Assert.Equal(1f, Alpha("Helmet2")); Assert.Equal(0.3f, Alpha("Helmet3"), 3);
    }

    [Fact]
    public void PickingALevelSlidesToTheUpgradePage()
    {
        Play.Fresh();
        Shop();
        // Level5 sets Levelnumber to 5; after 1.5 seconds LevelSelection has dropped to -1.5 and
        // UpgradePage has risen to 0.
        Tap("Level5");
        Host.Run(1.5f);
        Assert.Equal(5, Menu_OLD.Levelnumber);
        Assert.Equal(-1.5f, Play.Y("LevelSelection"), 3);
        Assert.Equal(0f, Play.Y("UpgradePage"), 3);
    }

    [Fact]
    public void PickingAnItemPreviewsItAndShowsItsPrice()
    {
        Play.Fresh();
        Shop();
        // Bike3 shows the texture named "Bike3details", spawns the clone at Bikeparticlepos and
        // costs 25000.
        Tap("Bike3");
        Assert.Equal("Bike3details", GuiTexture("Bikedetails").texture.name);
        Assert.Equal(new Vector3(2, 3, 0), GameObject.Find("HelixHealing(Clone)").transform.position);
        Assert.Equal("25000", Text("Cost")); Assert.Equal("BUY", BuyArt);
        // After 2.6 seconds BikeBody has moved to about 0.0636 and the clone is gone.
        Host.Run(2.6f);
        Assert.Equal(0.0636f, Play.Y("BikeBody"), 3);
        Assert.Null(GameObject.Find("HelixHealing(Clone)"));

        Tap("Bike1");
        Owned();
        Tap("Helmet4");
        // Button number minus one is the texture index, so Helmet4 wears helmets[3].
        Assert.Same(dress.helmets[3], Worn(dress.helmetRenderer)); Assert.Equal("600", Text("Cost")); Assert.Equal("BUY", BuyArt);
        Tap("Jacket2");
        Assert.Same(dress.jerseys[1], Worn(dress.jerseyRenderer)); Assert.Equal("300", Text("Cost"));
        Tap("Pack2");
        Assert.Same(dress.packs[1], Worn(dress.packRenderer)); Assert.Equal("15600", Text("Cost"));
        Tap("Paint3");
        Assert.Same(dress.paints[2], Worn(dress.paintRenderer)); Assert.Equal("500", Text("Cost"));
    }

    [Fact]
    public void BuyingTakesThePriceAndWearsTheItemOrSaysNoCash()
    {
        Play.Fresh();
        // Helmet3 costs 400, so 1000 drops to 600.
        SetInt(Earnedcash, 1000);
        Shop();
        Tap("Helmet3");
        dress.helmetRenderer.material.mainTexture = null;
        Tap("Buy");
        Host.Run(1.1f);
        Assert.Equal(600, Cash); Assert.Equal("600", Text("Earnedcash"));
        // Buying flips the third character of the string to '1'.
        Assert.Equal("101000000", GetString(Helmetsunlocked));
        // The counter holds the number of the item just bought.
        Assert.Equal(3, Menu_OLD.counthelmet);
        Assert.Same(dress.helmets[2], Worn(dress.helmetRenderer));
        Owned();
        Assert.Equal(1f, Alpha("Helmet3"));

        // Bike3 at 25000 exceeds the remaining 600, so the cash and the unlock string stay
        // unchanged.
        Tap("Bike3");
        Tap("Buy");
        Assert.Equal("NO CASH", Text("Cost")); Assert.Equal("BUY", BuyArt);
        Assert.Equal(600, Cash); Assert.Equal("100000000", GetString(Bikesunlocked));
    }

    [Fact]
    public void EachKindBuysIntoItsOwnUnlockStringOnce()
    {
        Play.Fresh();
        // The second item of each kind costs 31400 in total, leaving 8600 of 40000.
        SetInt(Earnedcash, 40000);
        Shop();
        for (int r = 0; r < 5; r++) { Tap(Rows[r] + 2); Tap("Buy"); }
        Assert.All(Unlocks, k => Assert.Equal("110000000", GetString(k)));
        Assert.Equal(8600, Cash);
        Assert.All(new[] { Menu_OLD.countbike, Menu_OLD.countjersey, Menu_OLD.countpack, Menu_OLD.countpaint }, n => Assert.Equal(2, n));
        // Jacket2 is now owned, so buying it again takes no cash.
        Tap("Jacket2");
        Tap("Buy");
        Assert.Equal(8600, Cash);
    }
}
