/*
 * The host's part: builds the game's three scenes as Unity would load them from their scene files,
 * with only the objects and Inspector fields that the scripts use.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Menu matches ImageLoader.menuLevelName's default, and Race is the name
    /// UpgradePage_BikeMaster.GotoLevel loads and loading checks for a multiplayer race.
    /// </summary>
    public const string First = "Splash", Menu = "BELNORIX_Menu_Bike_master", Race = "InGameNew";

    public static void Register()
    {
        Host.Scene(First, BuildFirst);
        Host.Scene(Menu, BuildMenu);
        Host.Scene(Race, BuildRace);
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps a child's local position at zero, so it sits
    /// exactly on its parent; pages passed active false stay hidden until their Open activates
    /// them.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The callback fills the new component's fields as the Inspector would, right after it is
    /// added.
    /// </summary>
    public static T Add<T>(GameObject g, Action<T> inspector = null) where T : Component
    {
        T c = g.AddComponent<T>();
        inspector?.Invoke(c);
        return c;
    }

    /// <summary>
    /// Adds T on a new child object of the given name under parent.
    /// </summary>
    static T Child<T>(string name, GameObject parent) where T : Component => Add<T>(Make(name, parent));

    /// <summary>
    /// ImageLoader, DemoGUI and loading keep themselves across scenes in their Awake, so they are
    /// built here once and not in the later scenes.
    /// </summary>
    public static void BuildFirst()
    {
        var exit = Make("ExitPage");
        Add<ExitPageImage>(exit, e =>
        {
            e.exitPop = Make("ExitPop", exit); e.ingameExitPop = Make("IngameExitPop", exit);
            // The more-games popup starts hidden; the other popups start active.
            e.editorExitPop = Make("EditorExitPop", exit); e.moregamesPop = Make("MoreGamesPop", exit, false);
            e.img = Child<Image>("Img", exit); e.img2 = Child<Image>("Img2", exit); e.leditorImage = Child<Image>("EditorImg", exit);
            e.mgImg1 = Child<Image>("MgImg1", exit); e.mgImg2 = Child<Image>("MgImg2", exit);
            e.Yes = Child<Text>("Yes", exit); e.No = Child<Text>("No", exit); e.MoreGames = Child<Text>("MoreGames", exit);
        });
        var config = Make("GameConfigs");
        // One object carries gameConfigs, GameConfigs2015 and PlusButtonsAPIExample, the same way
        // the scene file would hold them.
        Add<gameConfigs>(config, c => { c.newExitObjectU5 = exit; c.testingBuild = false; c.gameName = "Bike Race"; c.adMobID = "admob-test-id"; });
        Add<GameConfigs2015>(config);
        Add<PlusButtonsAPIExample>(config);
        Add<languageSetup>(Make("Languages"));
        // ImageLoader's Awake copies this package name into gameConfigs.gamePackageID.
        Add<ImageLoader>(Make("ImageLoader"), i => i.gamePackageName = "com.example.bikerace");
        Add<DemoGUI>(Make("DemoGUI"));
        var load = Make("Loading");
        // The screen is a child of Loading, so it is kept across scenes with it, and starts hidden
        // until LoadTheLevel shows it.
        Add<loading>(load, l => l.screen = Make("LoadingScreen", load, false));
    }

    public static void BuildMenu()
    {
        Add<BackNavController>(Make("BackNav"));
        var levels = Make("LevelSelection", null, false);
        var levelPage = Add<LevelSelection_BikeMaster>(levels);
        // For n = 1 to 3 this makes Level_1 to Level_3, each with a Lock_N_Unlock child; LoadLevel
        // goes on the Level_n parent, whose name gives the button its level number.
        for (int n = 1; n <= 3; n++) Add<LoadLevel>(Make("Lock_N_Unlock", Make("Level_" + n, levels)).transform.parent.gameObject);

        var upgrade = Make("UpgradePage", null, false);
        var upgradePage = Add<UpgradePage_BikeMaster>(upgrade);
        // The helmets, jackets and pants fields share one array of two textures, one per bike, so
        // the wrap in UpgradeController_BM steps over two bikes.
        var bikeMenu = Add<BikeUpgrade_Menu>(Make("MenuBikes", upgrade), b =>
        {
            b.bikes = new[] { Bike<RBike_Upgrade>("MenuBike1", b.gameObject).gameObject, Bike<RBike_Upgrade>("MenuBike2", b.gameObject).gameObject };
            b.helmets = b.jackets = b.pants = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4) };
        });
        // UpgradeController_BM's Awake reads bikeMenu, so the field has to be filled in this
        // callback.
        Add<UpgradeController_BM>(Make("UpgradeController", upgrade), u => u.bikeMenu = bikeMenu);
        // These names are the ones Program looks up to click, such as "Ride".
        foreach (var button in new[] { "Ride", "Next_Bike", "Prev_Bike" }) Add<OnMouseDowns>(Make(button, upgrade));

        var menu = Make("Menu");
        Add<Menu_BikeMaster>(menu, m =>
        {
            m.lvlSelection = levelPage;
            m.settingsRef = Add<Settings_BikeMaster>(Make("Settings", null, false));
            m.userLevelsScriptRef = Add<UserLevels_BM>(Make("UserLevels", null, false));
            m.selectWorldRef = Add<SelectWorld_BM>(Make("SelectWorld", null, false));
            m.selectMultiPlayerWorldRef = Add<SelectMultiPlayerWorld>(Make("SelectMultiPlayerWorld", null, false));
            m.loginScriptRef = Add<logInPage_BM>(Make("LogIn", null, false));
            m.menuSet = Make("MenuSet", menu);
            var sign = Make("SignIn", menu);
            Add<Image>(sign);
            m.signInBtn = Add<Button>(sign);
            // Ordered signed out first, signed in second.
            m.gSignSkins = new[] { new Sprite { name = "signed out" }, new Sprite { name = "signed in" } };
        });
        // BS_Menu gets the same level page and user levels page as Menu_BikeMaster, so both open
        // the same objects.
        Add<BS_Menu>(Make("BS_Menu"), b => { b.levelPage = levelPage; b.upgradePage = upgradePage; b.userLevelsPage = menu.GetComponent<Menu_BikeMaster>().userLevelsScriptRef; });
        // playBtn is top-level and active, so Program can find and click it at once.
        Add<OnMouseDowns>(Make("playBtn"));
    }

    /// <summary>A bike with its rider's helmet, jacket and pants and its body collider.</summary>
    public static T Bike<T>(string name, GameObject parent) where T : Component
    {
        // The helmet, jacket and pant fields are set by reflection, so T must have public fields
        // with exactly those names that accept a MeshRenderer, as RBike_Upgrade and its subclasses
        // do; any other T fails on a null GetField.
        var bike = Make(name, parent);
        T rider = Add<T>(bike);
        foreach (var part in new[] { "helmet", "jacket", "pant" })
            typeof(T).GetField(part).SetValue(rider, Add<MeshRenderer>(Make(part, bike)));
        // Only a named child; the triggers in Program are fired against it.
        Make("BikeCollisionBody", bike);
        return rider;
    }

    /// <summary>A level prefab: a star, a save point and the finish along x.</summary>
    public static GameObject LevelPrefab(string name)
    {
        // Star, save point and finish are laid out at x = 50, 100 and 200, the order a ride along
        // x meets them; each trigger child sits at its parent's point.
        var level = Host.Prefab(name);
        var star = Make("Star", level);
        star.transform.position = new Vector3(50, 0, 0);
        Add<BikeTrigger>(Make("StarTrigger", star), t => t.Type = BikeTrigger.triggerType.isStar);
        var save = Make("SavePoint", level);
        save.transform.position = new Vector3(100, 0, 0);
        Add<BikeTrigger>(Make("SaveTrigger", save), t =>
        {
            t.Type = BikeTrigger.triggerType.isSavePoint;
            t.savePointLight = Add<MeshRenderer>(Make("SaveLamp", save));
            t.savePointLight2 = Add<Light>(Make("SaveLight", save));
        });
        var finish = Make("Finish", level);
        finish.transform.position = new Vector3(200, 0, 0);
        Add<LevelFinishTrigger>(finish);
        return level;
    }

    /// <summary>
    /// The complete and fail pages start hidden; GameController opens them when the level ends.
    /// </summary>
    public static void BuildRace()
    {
        Add<BackNavController>(Make("BackNav"));
        var complete = Make("LevelComplete", null, false);
        var completePage = Add<LevelComplte_BikeMaster>(complete, p =>
        {
            p.textToShow = Child<Text>("Badge", complete);
            p.canShare = Child<Toggle>("Share", complete);
        });
        var fail = Make("LevelFail", null, false);
        var failPage = Add<LevelFail_BikeMaster>(fail, p => p.textToShow = Child<Text>("Message", fail));
        Add<GameController>(Make("GameController"), g => { g.levelCompletePage = completePage; g.levelFailPage = failPage; });
        Add<LevelsManager>(Make("LevelsManager"), l =>
        {
            // One set, sky and level list per world; each list holds a single level, so only level
            // 1 exists in either world.
            l.Level_obj = new[] { Make("World1Set", null, false), Make("World2Set", null, false) };
            l.WorldSky = new[] { new Material { name = "Sky1" }, new Material { name = "Sky2" } };
            l.levels = new[] { LevelPrefab("Level1") };
            l.levels_w2 = new[] { LevelPrefab("Level1_W2") };
        });
        var bikes = Make("Bikes");
        Add<BikeUpgrade>(bikes, b =>
        {
            // Both race bikes are RBike, with the same two-texture array for every rider part as
            // the menu bikes.
            b.bikes = new[] { Bike<RBike>("Bike1", bikes).gameObject, Bike<RBike>("Bike2", bikes).gameObject };
            b.helmets = b.jackets = b.pants = new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4) };
        });
    }
}
