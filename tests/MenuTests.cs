/*
 * Drives the game's menu scene through Host's frames, clicks and scene loads, each case starting
 * from Play.Fresh and the first scene so the menu is reached as a player reaches it. Menu waits
 * for the menu scene and returns its singleton. The small helpers read page visibility, the
 * sign-in button's sprite name, and level buttons and their lock icons from level selection. The
 * cases cover page opening, Play Games sign-in with its saved PlayerPrefs flag, level locking,
 * bike and outfit choice, and the trips from a race or the user levels back to the menu.
 */
using UnityEngine;
using Prime31;
using Xunit;

public class MenuTests
{
    // The game from its first scene to the menu; with a SoundManager in the menu when asked.
    static Menu_BikeMaster Menu(bool sound = false)
    {
        Play.Fresh();
        // The menu builder is registered before the first scene loads, so the menu reached later
        // already holds a SoundManager with an AudioSource and a click clip; the mouse-down case
        // counts that source's played list.
        if (sound) Host.Scene(Scenes.Menu, () =>
        {
            Scenes.BuildMenu();
            Scenes.Add<SoundManager>(Scenes.Make("Sound"), s => { s.source1 = s.gameObject.AddComponent<AudioSource>(); s.clickSound = new AudioClip(); });
        });
        Host.LoadScene(Scenes.First);
        // Three seconds of frames carry the first scene through to the menu, and the next
        // assertion fails the case if the menu is not loaded by then.
        Host.Run(3);
        Assert.Equal(Scenes.Menu, Application.loadedLevelName);
        return Menu_BikeMaster.instance;
    }

    /// <summary>
    /// Two frames follow the loading call so the new scene has loaded and run a frame before
    /// anything reads Menu_BikeMaster.instance or its pages.
    /// </summary>
    static void Go(string scene) { loading.LoadTheLevel(scene); Host.Frame(); Host.Frame(); }
    static bool Open(Component page) => page.gameObject.activeSelf;
    /// <summary>
    /// The override sprite's name, "signed in" or "signed out", is how these cases read the Play
    /// Games state the player sees.
    /// </summary>
    static string Skin(Menu_BikeMaster m) => m.signInBtn.image.overrideSprite.name;
    static LoadLevel Level(int n) => LevelSelection_BikeMaster.obj.transform.Find("Level_" + n).GetComponent<LoadLevel>();
    /// <summary>
    /// The lock icon's rotation tells locked from unlocked: the world-2 case expects (0, 180, 0) on
    /// an open level and (0, 0, 180) on a locked one.
    /// </summary>
    static Quaternion Lock(int n) => Level(n).transform.Find("Lock_N_Unlock").localRotation;
    static GameObject Button(string name) => UpgradePage_BikeMaster.instance.transform.Find(name).gameObject;

    [Fact]
    public void MenuSlidesInAndFollowsPlayGamesSignIn()
    {
        var m = Menu();
        // Listed in objectsType1, this child shows the slide: just after Open it sits at y 144,
        // and by 2.1 s it is down at 0.
        var item = Scenes.Make("Item", m.gameObject);
        m.objectsType1 = new[] { item };
        Assert.False(Open(m));
        Assert.Equal("signed out", Skin(m));

        m.Open();
        Assert.Equal(144, item.transform.position.y, 1);
        Host.Run(2.1f);
        Assert.Equal(0, item.transform.position.y, 1);
        Assert.True(Open(m) && m.menuSet.activeSelf);
        // The first Open signs in by itself; the second Open below, after a sign-out, is expected
        // to leave the player signed out.
        Assert.Equal("signed in", Skin(m));
        PlayGameServices.signOut();
        Assert.Equal("signed out", Skin(m));

        m.Open(); Host.Run(2.1f);
        Assert.Equal("signed out", Skin(m));
        // While signed out these calls show nothing at once; a frame later the player is signed
        // in, PGSSignedIn is saved and each list has been shown once, and the next calls raise
        // both counts to 2.
        m.showAchivs(); m.showLBs();
        Assert.Equal(0, PlayGameServices.achievementsShown);
        Host.Frame();
        Assert.Equal("signed in", Skin(m));
        Assert.True(PlayerPrefs.HasKey("PGSSignedIn"));
        Assert.Equal((1, 1), (PlayGameServices.achievementsShown, PlayGameServices.leaderboardsShown));
        m.showAchivs(); m.showLBs();
        Assert.Equal((2, 2), (PlayGameServices.achievementsShown, PlayGameServices.leaderboardsShown));
        m.SignInOrOut();
        Assert.Equal("signed out", Skin(m));
        Assert.False(PlayGameServices.isSignedIn() || PlayerPrefs.HasKey("PGSSignedIn"));

        // With isFromNextscene set, reloading the menu scene opens the menu page straight away.
        BS_Menu.isFromNextscene = true;
        Go(Scenes.Menu);
        Assert.True(Open(Menu_BikeMaster.instance));
        Menu_BikeMaster.instance.SignInOrOut(); Host.Frame();
        Assert.Equal("signed in", Skin(Menu_BikeMaster.instance));
    }

    [Fact]
    public void MenuButtonsOpenTheirPages()
    {
        var m = Menu();
        m.OpenLevelSelection(); Host.Frame();
        Assert.True(!Open(m) && Open(m.lvlSelection) && Level(3).isLocked);
        m.OpenWorldSelection(false);
        Assert.True(Open(m.selectWorldRef));
        m.OpenWorldSelection(true);
        Assert.True(Open(m.selectMultiPlayerWorldRef));
        Assert.Contains("MultiPlay/ModeOpened", Analytics.hits);
        m.selectMultiPlayerWorldRef.Close();
        m.OpenLogInPop();
        Assert.True(Open(m.loginScriptRef) && !Open(m.selectMultiPlayerWorldRef));
        // Once FB reports a login, OpenLogInPop skips the login page and opens the multiplayer
        // world page.
        FB.IsLoggedIn = true;
        m.OpenLogInPop();
        Assert.True(Open(m.selectMultiPlayerWorldRef) && !Open(m.loginScriptRef));
        m.OpenSettings();
        Assert.True(Open(m.settingsRef));
        // OpenUserLevels clears the multiplayer flag set just before it.
        Menu_BikeMaster.IsMultiPlayer = true;
        m.OpenUserLevels();
        Assert.True(Open(m.userLevelsScriptRef) && !Menu_BikeMaster.IsMultiPlayer);

        // The more-games image as its download would have stored it (its address does not resolve here).
        GameConfigs2015.MoreGameImages[GameConfigs2015.allMoregamesImgData[0]] = new Texture2D(8, 8);
        // The 8-pixel width shows that mgImg1 uses the texture stored under the first entry of
        // allMoregamesImgData.
        m.MoreGames();
        Assert.True(ExitPageImage.obj.moregamesPop.activeSelf);
        Assert.Equal(8, ExitPageImage.obj.mgImg1.overrideSprite.texture.width);
        m.GotoScene();
        Host.Frame();
        Assert.Equal("LevelEditor", Application.loadedLevelName);
    }

    [Fact]
    public void MouseDownsOpenLevelsStepTheBikeAndRide()
    {
        Menu(true);
        var clicks = SoundManager.obj.source1.played;
        Host.Click(GameObject.Find("playBtn"));
        Host.Run(0.1f);
        Assert.True(Open(LevelSelection_BikeMaster.obj));
        Assert.True(Level(2).isLocked && !Level(1).isLocked);
        Host.Click(Level(1).gameObject);
        Host.Run(0.3f);
        // current_bike steps 1 → 2 → 1 over two Next_Bike clicks, then Prev_Bike from 1 wraps to
        // 2, and the menu shows bikes[1] while hiding bikes[0].
        Host.Click(Button("Next_Bike"));
        Assert.Equal(2, BikeUpgrade.current_bike);
        Host.Click(Button("Next_Bike"));
        Assert.Equal(1, BikeUpgrade.current_bike);
        Host.Click(Button("Prev_Bike"));
        Assert.Equal(2, BikeUpgrade_Menu.Instance.current_bikeMenu);
        Assert.True(BikeUpgrade_Menu.Instance.bikes[1].activeSelf && !BikeUpgrade_Menu.Instance.bikes[0].activeSelf);
        Assert.Equal(4, clicks.Count);
        Host.Click(Button("Ride"));
        Host.Frame();
        Assert.Equal(5, clicks.Count);
        Assert.Equal(Scenes.Race, Application.loadedLevelName);
        Assert.True(GameObject.Find("Bike2") && !GameObject.Find("Bike1"));

        // A save point, a fail and Home: the upgrade page shows the bike Ride races, and a new start is at the level's beginning.
        Host.Trigger2D(GameObject.Find("SaveTrigger"), RBike.obj.transform.Find("BikeCollisionBody").gameObject);
        RBike.obj.Exploid();
        GameController.Instance.levelFailPage.GoHome(); Host.Frame();
        Host.Click(GameObject.Find("playBtn")); Host.Run(0.1f);
        Host.Click(Level(1).gameObject); Host.Run(0.3f);
        Assert.True(GameObject.Find("MenuBike2") && !GameObject.Find("MenuBike1"));
        Host.Click(Button("Ride")); Host.Frame(); Host.Frame();
        Assert.Equal(Vector3.zero, RBike.obj.transform.position);
    }

    [Fact]
    public void LevelButtonsLockAndOpenTheUpgradePage()
    {
        // No LevelsData value exists before a world is chosen; SelectWorld(2) stores 1, sets
        // selectedWorld and closes the world page.
        Menu().selectWorldRef.Open();
        Assert.False(PlayerPrefs.HasKey(StoreManager.LevelsData));
        SelectWorld_BM.obj.SelectWorld(2);
        Host.Frame();
        Assert.True(SelectWorld_BM.selectedWorld == 2 && !Open(SelectWorld_BM.obj));
        Assert.Equal(1, PlayerPrefs.GetInt(StoreManager.LevelsData));
        Assert.True(Lock(1) == Quaternion.Euler(0, 180, 0) && Lock(2) == Quaternion.Euler(0, 0, 180));
        // Storing 2 and calling ShowLevels again unlocks levels 1 and 2, leaves 3 locked, and
        // turns the lock icons to match.
        PlayerPrefs.SetInt(StoreManager.LevelsData, 2);
        BS_Menu.Obj.ShowLevels();
        Host.Run(0.1f);
        Assert.True(!Level(1).isLocked && !Level(2).isLocked && Level(3).isLocked);
        Assert.True(Lock(2) == Quaternion.Euler(0, 180, 0) && Lock(3) == Quaternion.Euler(0, 0, 180));

        // After a click on locked level 3, two clicks go to level 2; with directClick cleared, the
        // last click keeps the level page for 0.1 s and switches to the upgrade page by 0.3 s.
        Host.Click(Level(3).gameObject);
        Host.Run(0.3f);
        Host.Click(Level(2).gameObject);
        BS_Menu.directClick = false;
        Host.Run(0.3f);
        Host.Click(Level(2).gameObject);
        Host.Run(0.1f);
        Assert.True(Open(BS_Menu.Obj.levelPage) && !Open(BS_Menu.Obj.upgradePage));
        Host.Run(0.2f);
        Assert.True(!Open(BS_Menu.Obj.levelPage) && Open(BS_Menu.Obj.upgradePage));
        // SelectedLevel counts from 1 and levelToLoad from 0, so picking level 2 gives levelToLoad
        // 1.
        Assert.Equal(2, LevelSelection_BikeMaster.SelectedLevel);
        Assert.Equal(1, LevelsManager.levelToLoad);
    }

    [Fact]
    public void MenuBikeShowsTheChosenOutfit()
    {
        Menu();
        BS_Menu.Obj.upgradePage.Open();
        var b = BS_Menu.Obj.upgradePage.GetComponentInChildren<BikeUpgrade_Menu>();
        // Two jackets are given so that index 1 exists. Helmet and jacket choice 2 map to index 1,
        // while the pant choice left at 1 by Play.Fresh maps to index 0.
        b.jackets = new Texture[] { new Texture2D(2, 2), new Texture2D(2, 2) };
        b.current_helmetMenu = b.current_jacketMenu = 2;
        b.UpdateBike();
        var rider = b.bikes[0].GetComponent<RBike_Upgrade>();
        Assert.Same(b.helmets[1], rider.helmet.material.mainTexture);
        Assert.Same(b.jackets[1], rider.jacket.material.mainTexture);
        Assert.Same(b.pants[0], rider.pant.material.mainTexture);
    }

    [Fact]
    public void LikeUsSavesTheLikeAndGoesBackToTheMenu()
    {
        var m = Menu();
        var like = Scenes.Add<LikeUs_BM>(Scenes.Make("LikeUs"), l => l.menuScriptRef = m);
        like.LikeUs();
        Assert.Equal(1, PlayerPrefs.GetInt("liked"));
        like.OpenMenu();
        Assert.True(!Open(like) && Open(m));
    }

    [Fact]
    public void BackFromARaceOpensTheLevelsOrTheUserLevels()
    {
        Menu();
        Host.Click(GameObject.Find("playBtn"));
        Host.Run(0.1f);
        Host.Click(Level(1).gameObject);
        Host.Run(0.3f);
        Host.Click(Button("Ride"));
        Host.Frame();
        // Completing level 1 and pressing NextLevel brings back the level page with level 2
        // unlocked. Its lock starts at identity and has turned to (180, 0, 0) two seconds later.
        GameController.NotifyLevelComplete(Vector3.zero);
        Host.Frame();
        GameController.Instance.levelCompletePage.NextLevel();
        Host.Run(0.1f);
        Assert.Equal(Scenes.Menu, Application.loadedLevelName);
        Assert.True(Open(BS_Menu.Obj.levelPage) && !Level(2).isLocked);
        Assert.True(Lock(2) == Quaternion.identity);
        Host.Run(2);
        Assert.True(Lock(2) == Quaternion.Euler(180, 0, 0));

        // A LEVEL_USERS scene holding only a LevelEditorController is enough for
        // Continue_UserLevel to land on the menu with the user-levels page open.
        Host.Scene("LEVEL_USERS", () => Scenes.Add<LevelEditorController>(Scenes.Make("Editor")));
        Go("LEVEL_USERS");
        LevelEditorController.instance.Continue_UserLevel();
        Host.Run(0.1f);
        Assert.Equal(Scenes.Menu, Application.loadedLevelName);
        Assert.True(Open(BS_Menu.Obj.userLevelsPage) && !Open(BS_Menu.Obj.levelPage));
    }
}
