/*
 * Checks the race scene and two older scene setups by building them through Host and the Scenes
 * helpers, then feeding in triggers, collisions, clicks, key presses and elapsed time. Go gives a
 * fresh race. Done fires the finish trigger against the bike's collision body and returns the
 * completion page. Back presses Escape for one frame. The cases cover level and world loading,
 * bike dressing, bombs, save points and stars, and the completion and fail pages with their
 * PlayerPrefs, analytics and statics. They also cover a jump pad and looping track, plus an old
 * fail page and HUD laid out by OldFail, Tex and Hud.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class RaceTests
{
    static GameObject Body => RBike.obj.transform.Find("BikeCollisionBody").gameObject;
    static int Pref(string k) => PlayerPrefs.GetInt(k);
    static string Scene => Application.loadedLevelName;
    static GameController Controller => GameController.Instance;
    static int Fails => GameController.totalFails;
    static void Go() { Play.Fresh(); Play.Load(Race); }
    static void Back() { Host.Press(KeyCode.Escape); Host.Frame(); }
    /// <summary>
    /// Each click is followed by a frame so the clicked object's handler has run before the next
    /// assertion.
    /// </summary>
    static void Click(float x, float y) { Host.Click(new Vector2(x, y)); Host.Frame(); }

    static LevelComplte_BikeMaster Done()
    {
        Host.Trigger2D(GameObject.Find("Finish"), Body); Host.Frame();
        return Controller.levelCompletePage;
    }

    [Fact]
    public void LevelsManagerBuildsTheChosenWorld()
    {
        Play.Fresh();
        // levelToLoad 1 picks B, the second of the two prefabs. World 2 with levelToLoad 0 then
        // loads that world's Level1_W2 and swaps the world set and skybox.
        Host.Scene(Race, () => { BuildRace(); Play.Find<LevelsManager>("LevelsManager").levels = new[] { LevelPrefab("A"), LevelPrefab("B") }; });
        LevelsManager.levelToLoad = 1; RenderSettings.fog = true;
        Play.Load(Race);
        Assert.True(Play.Shown("B(Clone)") && Play.Shown("World1Set") && !Play.Shown("World2Set") && !RenderSettings.fog && RenderSettings.skybox.name == "Sky1");
        SelectWorld_BM.selectedWorld = 2; LevelsManager.levelToLoad = 0;
        Play.Load(Race);
        Assert.True(Play.Shown("Level1_W2(Clone)") && Play.Shown("World2Set") && !Play.Shown("World1Set") && RenderSettings.skybox.name == "Sky2");
    }

    [Fact]
    public void BikeUpgradeShowsAndDressesTheChosenBike()
    {
        Play.Fresh();
        // Choices count from 1: bike, helmet and pant 2 map to bikes[1], helmets[1] and pants[1],
        // while the jacket left at 1 maps to jackets[0].
        BikeUpgrade.current_bike = BikeUpgrade.current_helmet = BikeUpgrade.current_pant = 2;
        Play.Load(Race);
        var b = Play.Find<BikeUpgrade>("Bikes");
        Assert.True(!b.bikes[0].activeSelf && b.bikes[1].activeSelf && b.bikes[1] == RBike.obj.gameObject);
        var r = RBike.obj;
        Assert.Equal((b.helmets[1], b.jackets[0], b.pants[1]), (r.helmet.material.mainTexture, r.jacket.material.mainTexture, r.pant.material.mainTexture));
    }

    [Fact]
    public void BikeTriggerBombBlowsUpTheBike()
    {
        Go();
        SoundManager s = null;
        Host.Build(() =>
        {
            Add<BikeTrigger>(Make("BombShape", Make("Bomb"))).transform.parent.position = new Vector3(30, 2, 0);
            s = Add<SoundManager>(Make("Sound"), m => { m.source2 = Add<AudioSource>(m.gameObject); m.source2Clips = new AudioClip[8]; m.source2Clips[7] = new AudioClip(); });
        });
        var shape = GameObject.Find("BombShape");
        // The bike's body alone does not set off the bomb, but a coll_rear_wheel object does. That
        // counts one fail, shows the fail page, removes the bomb and spawns the explosion at the
        // bomb's (30, 2, 0), with clip 7 on source2.
        Host.Trigger2D(shape, Body); Host.Frame();
        Assert.True(Play.Shown("Bomb"));
        Host.Trigger2D(shape, Make("coll_rear_wheel")); Host.Frame();
        Assert.True(Fails == 1 && Controller.levelFailPage.gameObject.activeSelf && !Play.Shown("Bomb"));
        Assert.Equal(new Vector3(30, 2, 0), GameObject.Find("FireExplosion(Clone)").transform.position);
        Assert.Same(s.source2Clips[7], s.source2.clip);
    }

    [Fact]
    public void BikeTriggerSavePointAndStarAnswerOnlyTheBody()
    {
        Go();
        GameObject save = GameObject.Find("SaveTrigger"), star = GameObject.Find("StarTrigger");
        var lamp = Play.Find<MeshRenderer>("SaveLamp").material;
        lamp.color = Color.red;
        // A front wheel at the save point and a rock at the star change nothing, so savepoint
        // keeps the Vector3.one set by Play.Fresh.
        Host.Trigger2D(save, Make("coll_front_wheel"));
        Host.Trigger2D(star, Make("Rock")); Host.Frame();
        Assert.Equal(Vector3.one, GameController.savepoint);
        Assert.True(Play.Shown("Star"));
        // The body sets savepoint to (100, 0, 0), turns the lamp white and the light green; a
        // second pass leaves the lamp, reset to red, unchanged.
        Host.Trigger2D(save, Body);
        Assert.Equal((new Vector3(100, 0, 0), Color.white, Color.green), (GameController.savepoint, lamp.color, Play.Find<Light>("SaveLight").color));
        lamp.color = Color.red;
        Host.Trigger2D(save, Body);
        Assert.Equal(Color.red, lamp.color);
        Host.Trigger2D(star, Body); Host.Frame();
        Assert.Equal((false, 1), (Play.Shown("Star"), GameController.starsCollected));
        // After a crash, Replay restarts the bike at the stored save point.
        RBike.obj.Exploid();
        Controller.levelFailPage.Replay();
        Host.Frame(); Host.Frame();
        Assert.Equal(new Vector3(100, 0, 0), RBike.obj.transform.position);
    }

    [Fact]
    public void LevelFinishCompletesOnceAndUnlocksTheNextLevel()
    {
        // Each tuple holds levelToLoad, LevelsData before, SelectedLevel and LevelsData after.
        // Index 0 raises 1 to 2 but leaves 3 as it is, index 9 leaves 10 at 10, and sharing is on
        // unless SelectedLevel is 4.
        foreach (var (lvl, had, sel, has) in new[] { (0, 3, 4, 3), (9, 10, 10, 10), (0, 1, 5, 2) })
        {
            Go();
            PlayerPrefs.SetInt(StoreManager.LevelsData, had);
            LevelsManager.levelToLoad = lvl; LevelSelection_BikeMaster.SelectedLevel = sel; GameController.starsCollected = 3;
            var p = Done();
            Assert.True(GameController.isLevelCompleted && p.gameObject.activeSelf);
            Assert.Equal(("Levelcomplete", has, sel != 4), (Controller.Gamestatus, Pref(StoreManager.LevelsData), p.canShare.isOn));
        }
        // After one more finish trigger in the last race the coins read 2000. NextLevel then
        // reaches the menu on page 1, with isNextLevelClicked set and the star count cleared.
        Done();
        Assert.Equal(2000, Pref(StoreManager.TotalCoins));
        Controller.levelCompletePage.NextLevel(); Host.Frame();
        Assert.Equal((Menu, 1, true, 0), (Scene, AllMenuController_BikeMaster.startwithPage, BS_Menu.isNextLevelClicked, GameController.starsCollected));
    }

    [Fact]
    public void LevelCompleteDailyRewardAndButtons()
    {
        Go();
        var p = Controller.levelCompletePage;
        p.objectsType2 = new[] { Make("A"), Make("B"), Make("C") };
        p.dailyChallangeObject = Make("Daily", null, false);
        // A daily-challenge finish clears both flags, hides the third objectsType2 object, shows
        // the daily object and brings coins to 3000.
        DailyChallangePage_BM.isDailyChalLevelPlaying = DailyChallengeTimer.DailyChallangeActive = true;
        Done();
        Assert.False(DailyChallangePage_BM.isDailyChalLevelPlaying || DailyChallengeTimer.DailyChallangeActive || p.objectsType2[2].activeSelf);
        Assert.Equal((3000, true), (Pref(StoreManager.TotalCoins), p.dailyChallangeObject.activeSelf));
        // While the more-games flag is set, GoHome and NextLevel leave the race loaded.
        gameConfigs.ismoreGamesShowing = true;
        p.GoHome(); p.NextLevel(); Host.Frame();
        Assert.Equal(Race, Scene);
        gameConfigs.ismoreGamesShowing = false;
        p.Shareit();
        Assert.Contains("Clicks/FBSHARE", Analytics.hits);
        p.Replay(); Host.Frame();
        // A destroyed Unity object compares as false, so this shows that Replay removed the page
        // while the race stays loaded.
        Assert.False(p); Assert.Equal(Race, Scene);
        p = Done();
        // Home clears the fail count and isNextLevelClicked. Escape on a later completion page
        // goes to the menu with isNextLevelClicked set.
        GameController.totalFails = 2; BS_Menu.isNextLevelClicked = true;
        p.GoHome(); Host.Frame();
        Assert.Equal((Menu, 0, false), (Scene, Fails, BS_Menu.isNextLevelClicked));
        Play.Load(Race);
        Done();
        Back();
        Assert.Equal((Menu, true), (Scene, BS_Menu.isNextLevelClicked));
    }

    [Fact]
    public void LevelFailPageShowsReplaysAndGoesHome()
    {
        Play.Fresh(); Host.LoadScene(First); Host.Run(3); Play.Load(Race);
        // Reaching the race through the first scene gives its page analytics world 1 and level 1
        // from the fresh statics.
        Assert.Contains("myUnique/W1L1", Analytics.hits); // the race's page actions, with its level and world
        Audiomanger a = null;
        Host.Build(() => a = Add<Audiomanger>(Add<AudioSource>(Make("Audio")).gameObject, m => m.failSound = new AudioClip()));
        RBike.obj.Exploid();
        var f = Controller.levelFailPage;
        // A crash shows one of four messages and plays the fail sound once; a second later the
        // fail event is logged, and Replay counts one fail.
        Assert.Contains(f.textToShow.text, new[] { "Try  again now!", "You Failed!", "Track Crash!", "Bike Busted!" });
        Assert.Same(a.failSound, a.GetComponent<AudioSource>().played.Single());
        Host.Run(1);
        Assert.Contains("myLFs/W1L1", Analytics.hits);
        f.Replay(); Host.Frame();
        Assert.False(f); Assert.Equal((Race, 1), (Scene, Fails));
        Done(); Host.Run(1.5f);
        Assert.Contains("myLCs/W1L1", Analytics.hits);
        // Home from the fail page reaches the menu and resets the fail count.
        Controller.levelFailPage.GoHome(); Host.Frame();
        Assert.Equal((Menu, 0), (Scene, Fails));
    }

    [Fact]
    public void BikejumpPushesForThreeSecondsAndLoopTrackWraps()
    {
        Play.Fresh();
        Rigidbody pad = null, bike = null;
        Transform[] t = null;
        Host.Build(() =>
        {
            pad = Add<Rigidbody>(Make("Pad")); Add<Bikejump>(pad.gameObject);
            bike = Add<Rigidbody>(Make("Bike"));
            Add<LoopTrack>(Make("Track"), l => l.Objects = t = Enumerable.Range(0, 8).Select(i => Make("T" + i).transform).ToArray());
        });
        // Within one frame the track piece at x -400.5 is moved ahead to 881.9983.
        t[3].position = new Vector3(-400.5f, 1, 0); Host.Frame();
        Assert.Equal(new Vector3(881.9983f, 1, 0), t[3].position);
        // Velocity after 4 s is about twice that after 1.5 s, which fits a steady push that stops
        // at 3 s: 1.5 s of push is half of 3 s.
        Host.Collide(pad.gameObject, bike.gameObject); Host.Run(1.5f);
        float pushed = bike.velocity.y;
        Host.Run(2.5f);
        Assert.InRange(bike.velocity.y / pushed, 1.97f, 2.03f); // pushed for three seconds in all
        Assert.Equal(0, pad.velocity.y);
        // After the pad lands on Ground, RightControl makes it rise again.
        Host.Collide(pad.gameObject, Make("Ground")); Host.Run(1);
        Host.Press(KeyCode.RightControl); Host.Frame();
        Assert.True(pad.velocity.y > 0);
    }

    static void OldFail()
    {
        Add<BackNavController>(Make("BackNav"));
        Add<GameController>(Make("GameController"));
        var bm = Make("FailBM", null, false);
        var lf = Add<LevelFail_BikeMaster>(bm, p => p.textToShow = Add<UnityEngine.UI.Text>(Make("Msg", bm)));
        var cam = Add<Camera>(Make("Cam"));
        cam.transform.position = new Vector3(0, 0, -10);
        int x = -6;
        // x starts at -6 and steps by 3, placing Home, Levelreplay and Moregames at x -3, 0 and 3
        // in front of the camera at z -10.
        foreach (var n in new[] { "Home", "Levelreplay", "Moregames" }) Add<BoxCollider>(Make(n)).transform.position = new Vector3(x += 3, 0, 0);
        var page = Make("Levelfail");
        Add<Levelfail>(page, l => { l.Bg = Make("Bg", page); l.pauseBtn = Make("PauseBtn"); l.targetCamera = cam; l.levelFail_BMRef = lf; });
    }

    [Fact]
    public void OldFailPageWaitsThenAnswersItsButtons()
    {
        Play.Fresh();
        Host.Scene("OldFail", OldFail);
        Host.LoadScene(First); Host.Run(3);
        // With the ad delay active at 2, the loaded fail page keeps Bg and the pause button hidden
        // at first.
        gameConfigs.LfAdDelay = 2; gameConfigs.LfAdDelayActive = 1;
        Host.LoadScene("OldFail");
        var p = Play.Find<Levelfail>("Levelfail");
        Assert.False(p.Bg.activeSelf || p.pauseBtn.activeSelf);
        Assert.Equal(("Levelfail", "_Levelfail"), (Controller.Gamestatus, BackNavController.pageNavigationStr));
        // Clicks at x 424, 640 and 856 on row 360 reach Home, Levelreplay and Moregames, as the
        // outcomes show. This first Home click at 0.6 s only brings up Bg and stays in the scene.
        Host.Run(0.6f); Click(424, 360);
        Assert.Equal(("OldFail", true), (Scene, p.Bg.activeSelf));
        Host.Run(0.5f);
        // The LFail page event is logged only a second after Moregames is chosen. Two Escapes then
        // go back to the fail status and on to the menu.
        Assert.DoesNotContain("pagesn/LFail", Analytics.hits);
        Click(856, 360);
        Assert.Equal("Moregames", Controller.Gamestatus);
        Host.Run(1);
        Assert.Contains("pagesn/LFail", Analytics.hits);
        Back();
        Assert.Equal("Levelfail", Controller.Gamestatus);
        Back();
        Assert.Equal(Menu, Scene);
        Host.LoadScene("OldFail"); Host.Run(1.1f);
        Click(640, 360);
        Assert.False(p); Assert.Equal("OldFail", Scene);
        // With two fails stored, Home goes to the menu and resets the count.
        GameController.totalFails = 2; Host.Run(1.1f);
        Click(424, 360);
        Assert.Equal((Menu, 0), (Scene, Fails));
    }

    /// <summary>
    /// Every texture gets a 128 × 72 inset offset by 9; at 640 × 360 the HUD expects it halved to
    /// 64 × 36 with no offset.
    /// </summary>
    static void Tex(string n, GameObject p, float x, float y) =>
        Add<GUITexture>(Make(n, p), t => { t.transform.position = new Vector3(x, y, 0); t.pixelInset = new Rect(9, 9, 128, 72); });

    static void Hud()
    {
        var ps = Make("Pausesetup");
        Add<Leveltarget>(Add<AudioSource>(Make("HUD")).gameObject, l => { l.Pausesetup = ps.transform; l.Targettime = 60; });
        Add<Levelfail>(Make("Levelfail"));
        float y = 0.1f;
        // The pause textures start at viewport x 1.5, off to the right, and are stacked from y 0.2
        // to 0.8. The help textures start below the screen at y -1.5.
        foreach (var n in "Pausebg Pausebox Pausehome Pausemoregames Pausereplay Pausesound Pausecontinue".Split()) Tex(n, ps, 1.5f, y += 0.1f);
        Tex("Throttle", Make("Controls"), 0, 0);
        var h = Make("Helptextures");
        foreach (var n in "Accelhelp Brakehelp Righthelp Lefthelp Boosthelp".Split()) Tex(n, h, 0.1f, -1.5f);
        Tex("LevelReplay", null, 0.1f, 0.9f);
        Tex("LevelHome", null, 0.5f, 0.9f);
        Make("Playerpos").transform.position = new Vector3(7, 1, 0);
    }

    static void Pause() { Click(615, 340); Host.Run(1.1f); }

    [Fact]
    public void OldHudScalesPausesAndTimesTheRace()
    {
        Play.Fresh();
        Screen.width = 640; Screen.height = 360;
        Host.Scene("Level1", Hud);
        Introcam.isskiped = Introcam.nowstart = true;
        Finishblast.isfinished = Motorcycle_Controller.crash = MuteMusic.IsMute = false;
        Leveltarget.startTime = 0;
        Play.Load("Level1");
        foreach (var n in new[] { "Pausehome", "Throttle", "Accelhelp" })
            Assert.Equal(new Rect(0, 0, 64, 36), Play.Find<GUITexture>(n).pixelInset);
        // With Targettime 60, three seconds show 00:57. The accelerate help slides up first, and
        // count 1 swaps it for the brake help.
        Host.Run(3);
        Assert.Contains("00:57", GUI.labels);
        Assert.True(Play.Y("Accelhelp") > 0.2f);
        Leveltarget.count = 1; Host.Run(3);
        Assert.True(Play.Y("Accelhelp") < -1.4f && Play.Y("Brakehelp") > 0);
        // Once the finish flag is set, the rounded remaining seconds stop changing.
        Finishblast.isfinished = true;
        int r = Leveltarget.roundedRestSeconds; Host.Run(2);
        Assert.Equal(r, Leveltarget.roundedRestSeconds);
        Pause();
        // Paused, time scale and audio volume are both 0, the help is hidden and Pausehome has
        // moved in to x 0.3. Continuing restores both to 1 and puts Controls back at the origin.
        Assert.Equal((true, 0f, false), (Leveltarget.ispaused, Time.timeScale + AudioListener.volume, Play.Find<GUITexture>("Accelhelp").enabled));
        Assert.Equal(0.3f, GameObject.Find("Pausehome").transform.position.x, 3);
        Click(200, 300);
        Assert.Equal((false, 2f, Vector3.zero), (Leveltarget.ispaused, Time.timeScale + AudioListener.volume, GameObject.Find("Controls").transform.position));
        Click(615, 340); Host.Run(0.8f); Click(200, 300); Host.Run(0.5f); // continue before the pause sets in
        Assert.Equal(2f, Time.timeScale + AudioListener.volume);
        Finishblast.isfinished = false;
        Pause();
        // Replay from the pause menu stores Playerpos (7, 1, 0) as the save position and restarts
        // the clock, which reads 00:59 after 1.5 s.
        Click(280, 230);
        Assert.Equal(new Vector3(7, 1, 0), triggercheck.savepos);
        Host.Run(1.5f);
        Assert.Contains("00:59", GUI.labels);
        var hud = GameObject.Find("HUD");
        // The click at (80, 340) sets skipIt and removes the HUD. The clicks at (340, 340) and,
        // from the pause menu, (200, 160) each load the Menu scene.
        Click(80, 340);
        Assert.True(Leveltarget.skipIt && !hud);
        Click(340, 340);
        Assert.Equal("Menu", Scene);
        Play.Load("Level1");
        Pause();
        Click(200, 160);
        Assert.Equal("Menu", Scene);
    }
}
