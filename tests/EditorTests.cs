/*
 * Runs the level editor and the user-levels scene against a local UserLevelsServer. Open picks a
 * free port, starts the server and registers builders for three scenes. It then plays the splash
 * and menu for three seconds, signs in and loads the wanted scene, which Build fills with the same
 * objects in each case. The static url ties the two together, since Build points LevelParser at
 * url + "levels", the only path the server stores. Tests fire 2D triggers between named objects
 * with Hit and check pages, sounds, scores, analytics hits and the levels the server received,
 * disposing each server with using.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class EditorTests
{
    /// <summary>
    /// Set by Open before any scene is built, and read by Build for the parser's server address.
    /// </summary>
    static string url;

    // Splash and menu, then the scene, with the user-levels server up.
    static UserLevelsServer Open(string scene)
    {
        Play.Fresh();
        // Binding port 0 gets a free port from the system, and stopping the listener frees it for
        // the server.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        var server = new UserLevelsServer(url);
        Host.Scene("LevelEditor", () => Build("LEDITOR_CONTROLLER"));
        Host.Scene("LEVEL_USERS", () => Build("ULEVELS_CONTROLLER"));
        // The tutorial editor adds a Tutorial with two helps, the second one hidden.
        Host.Scene("LevelEditor_tut_new", () =>
        {
            Build("LEDITOR_CONTROLLER");
            Add<Tutorialhelp>(Make("Tutorial"), t => t.helps = new[] { Make("Help0"), Make("Help1", null, false) });
        });
        Host.LoadScene(First);
        // Three seconds take the game from the first scene to the menu.
        Host.Run(3);
        // Sign-in finishes a frame after authenticate, so the menu is left signed in.
        PlayGameServices.authenticate(); Host.Frame(); // signed in on the menu
        Play.Load(scene);
        return server;
    }

    static void Build(string controller)
    {
        Add<BackNavController>(Make("BackNav"));
        Add<MainView>(Make("MainView"), v => { v.editUI = Make("EditUI", null, false); v.testUI = Make("TestUI"); });
        // Each scene starts in a test ride: TestUI shown, EditUI hidden and the test-mode flag
        // set.
        MainView.nowinTestMode = true;
        // The saving screen starts hidden. The parser posts to url + "levels", which is the
        // server's only stored path.
        Add<LevelParser>(Make("LevelParser"), p => { p.loadingscreen = Make("Saving", null, false); p.serverUrl = url + "levels"; });
        var fx = new[] { "Confetti", "End0", "End1", "End2" }.Select(Host.Prefab).ToArray();
        // The first prefab becomes the particle effect and the other three the end effects.
        Add<GameEffectsControler>(Make("Effects"), g => { g.particleSystems = fx.Take(1).ToArray(); g.EndParticleEffects = fx.Skip(1).ToArray(); });
        Add<AdsManager>(Make("Ads"));
        // Eight clips named c0 to c7. The sound asserts tell what played by these names.
        var clips = Enumerable.Range(0, 8).Select(i => new AudioClip { name = "c" + i }).ToArray();
        var snd = Make("Sound");
        Add<SoundManager>(snd, s =>
        {
            AudioSource Src() => Add<AudioSource>(Make("Src", snd));
            s.bgm = Src(); s.bikeSound = Src(); s.source1 = Src(); s.source2 = Src(); s.source3 = Src();
            s.source1Clips = s.source2Clips = s.source3Clips = clips;
            // Music and bike sound play from the start so the fail test can see them stop.
            s.bgm.Play(); s.bikeSound.Play();
        });
        Add<Leveleditorsound>(Add<AudioSource>(Make("EditorSound")).gameObject, l => l.Sounds = clips);

        // Fail, complete and publish pages start inactive, so Play.Shown reveals when the
        // controller opens them.
        var fail = Make("LevelFail", null, false);
        var done = Make("LevelComplete", null, false);
        var pub = Make("Publish", null, false);
        Add<LevelEditorController>(Make(controller), c =>
        {
            c.lvlFialScriptRef = Add<LevelFail_BikeMaster>(fail, p => p.textToShow = Add<Text>(Make("Msg", fail)));
            c.lvlCompleteScriptRef = Add<LevelComplte_BikeMaster>(done, p => p.textToShow = Add<Text>(Make("Badge", done)));
            c.pauseScriptRef = Add<Pause_BikeMaster>(Make("Pause", null, false));
            c.publishScriptRef = Add<publishPop_BM>(pub, p => p.codeText = Add<Text>(Make("Code", pub)));
            c.summaryTxts = Enumerable.Range(0, 3).Select(i => Add<Text>(Make("Sum" + i, done))).ToArray();
        });

        // An editor-mode bike with a front-wheel child that some hits below use.
        var bike = Bike<RBike>("Bike", null);
        bike.isEditor = true;
        Make("coll_front_wheel", bike.gameObject);
        var bomb = Make("Bomb");
        Add<LevelObject>(bomb);
        Add<BikeTrigger>(Make("BombShape", bomb));
        Add<LevelObject>(Make("Ramp"));
        var finish = Make("Finish");
        // The finish sits at x 200, and the effect positions in the score test are checked against
        // it.
        finish.transform.position = new Vector3(200, 0, 0);
        Add<LevelObject>(finish);
        Add<LevelFinishTrigger>(finish, f => f.isEditor = true);
    }

    /// <summary>
    /// Fires a 2D trigger between two objects found by name. With duplicate names, GameObject.Find
    /// picks only one of them.
    /// </summary>
    static void Hit(string target, string by) => Host.Trigger2D(GameObject.Find(target), GameObject.Find(by));

    [Fact]
    public void AFailedRideGoesBackToEditingOrOpensTheFailPage()
    {
        using (Open("LevelEditor"))
        {
            var s = SoundManager.obj;
            // In the editor, a bomb hit ends the ride and returns to editing instead of opening
            // the fail page.
            Hit("BombShape", "coll_front_wheel");
            Host.Frame();
            Assert.False(Play.Shown("Bike") || RBike.obj);
            Assert.True(!MainView.nowinTestMode && Play.Shown("EditUI") && !Play.Shown("TestUI") && !Play.Shown("LevelFail") && ExitPageImage.isLevelFailed);
            // Music and bike sound stop, and clip c1 plays on source1.
            Assert.False(s.bgm.isPlaying || s.bikeSound.isPlaying);
            Assert.Equal("c1", s.source1.clip.name);
            // The fail page hit is sent between 0.8 and 1 second after the crash.
            Host.Run(0.8f);
            Assert.DoesNotContain("pagesn/LFail", Analytics.hits);
            Host.Run(0.2f);
            Assert.Contains("pagesn/LFail", Analytics.hits);
        }
        using (Open("LEVEL_USERS"))
        {
            // In the user-levels scene, the same hit opens the fail page right away.
            Hit("BombShape", "coll_front_wheel");
            Assert.True(Play.Shown("LevelFail") && ExitPageImage.isLevelFailed);
        }
    }

    [Fact]
    public void ACompletedRideScoresOpensItsPageShowsEffectsAndSaves()
    {
        using (var server = Open("LEVEL_USERS"))
        {
            // The finish adds between 100 and 499 points to the 1000 set here. For example, a
            // total of 1234 means the level scored 234.
            PlayerPrefManager.setIntVal(PlayerPrefManager.totalScore, 1000);
            Hit("Finish", "BikeCollisionBody");
            int total = PlayerPrefManager.getIntVal(PlayerPrefManager.totalScore, 0);
            Assert.InRange(total, 1100, 1499);
            Assert.Equal(new[] { "Level Score :   " + (total - 1000), "FLips :    0", "Total Score :   " + total },
                Play.Find<LevelEditorController>("ULEVELS_CONTROLLER").summaryTxts.Select(t => t.text));
            Assert.Equal(total, PlayGameServices.bestScores["leaderboard_total_score"]);
            // Confetti appears at the finish moved by (-3, 3, 0), and after 1.2 s the last end
            // effect sits at the finish itself.
            Assert.Equal(new Vector3(197, 3, 0), GameObject.Find("Confetti(Clone)").transform.position);
            // The complete page's hit comes between 1.2 and 1.4 s, and the page shows between 1.4
            // and 1.6 s.
            Host.Run(1.2f);
            Assert.Equal(new Vector3(200, 0, 0), GameObject.Find("End2(Clone)").transform.position);
            Assert.False(Play.Shown("LevelComplete") || Analytics.hits.Contains("pagesn/LComplete"));
            Host.Run(0.2f);
            Assert.True(Analytics.hits.Contains("pagesn/LComplete") && !Play.Shown("LevelComplete"));
            Host.Run(0.2f);
            Assert.True(Play.Shown("LevelComplete"));
            // A finished user level is not saved back to the server.
            Assert.Empty(server.Levels);
        }
        using (var server = Open("LevelEditor"))
        {
            // With the daily challenge flag set in the editor, no score reaches the leaderboard.
            // The level is saved with its objects, and the publish pop stays closed.
            DailyChallangePage_BM.isDailyChalLevelPlaying = true;
            Hit("Finish", "BikeCollisionBody");
            Host.Frame();
            Assert.Empty(PlayGameServices.bestScores);
            Assert.Contains("\"Ramp\"", server.Levels.Values.Single());
            Assert.False(Play.Shown("Publish"));
        }
    }

    [Fact]
    public void PublishShowsTheServersCodeRetryEditsInviteShares()
    {
        using var server = Open("LevelEditor");
        Hit("Finish", "BikeCollisionBody");
        Host.Run(1.6f);
        var page = Play.Find<LevelComplte_BikeMaster>("LevelComplete");
        // With no GameController in the editor, Escape leaves the page open and only marks the
        // next-level click.
        Host.Press(KeyCode.Escape); Host.Frame(); // the editor has no GameController
        Assert.True(page.gameObject.activeSelf && BS_Menu.isNextLevelClicked);
        // The save made on finishing is removed so Single below finds only the published level.
        server.Levels.Clear();
        page.Publish();
        Assert.True(Play.Shown("Saving"));
        // The server answers on its own thread. One frame later the saving screen is gone and the
        // code it answered is shown.
        Host.Frame();
        Assert.False(Play.Shown("Saving"));
        var code = server.Levels.Keys.Single();
        Assert.Equal(code, Play.Find<Text>("Code").text);
        Assert.Contains("\"Bomb\"", server.Levels[code]);
        page.InviteFriends();
        Assert.Contains(AndroidJavaClass.Calls, c => c.method == "nativeshare");
        // Retry goes back to editing with the completion flag and test mode cleared.
        page.RetryLevelEditor();
        Assert.False(LevelEditorController.isLevelCompleted || MainView.nowinTestMode || Play.Shown("LevelComplete"));
        Assert.True(Play.Shown("EditUI"));
    }

    [Fact]
    public void PauseBackAndLeaving()
    {
        using var _ = Open("LevelEditor");
        // Pausing opens the pause page and stops time.
        Host.Pause(true);
        Assert.True(Play.Shown("Pause") && Time.timeScale == 0);
        Play.Find<Pause_BikeMaster>("Pause").Close();
        var resumedAt = Time.time;
        Host.Run(0.5f);
        Assert.False(Play.Shown("Pause"));
        // Time moves again after Close.
        Assert.True(Time.time > resumedAt);
        var exitPop = ExitPageImage.obj.editorExitPop;
        // Right after a save starts, Show does not open the editor exit pop. A frame later it
        // does.
        LevelParser.mee.saveToServer(false);
        ExitPageImage.obj.Show();
        Assert.False(exitPop.activeSelf);
        Host.Frame();
        ExitPageImage.obj.Show();
        Assert.True(exitPop.activeSelf);
        Hit("Finish", "BikeCollisionBody");
        // Once the level is finished, pausing no longer opens the pause page.
        Host.Pause(true);
        Assert.False(Play.Shown("Pause"));
        // GoHome reaches the menu within 0.1 s without showing the user levels.
        Play.Find<LevelEditorController>("LEDITOR_CONTROLLER").GoHome();
        Host.Run(0.1f);
        Assert.Equal(Menu, Application.loadedLevelName);
        Assert.False(Play.Shown("UserLevels"));
    }

    [Fact]
    public void TheEditorsFinishShowsTheNextHelpOrCompletesOnce()
    {
        using var _ = Open("LevelEditor_tut_new");
        // The first finish in the tutorial moves on to the second help instead of completing the
        // level.
        Hit("Finish", "BikeCollisionBody");
        Assert.Equal(1, Tutorialhelp.Helpcount);
        Assert.True(Play.Shown("Help1") && !Play.Shown("Help0") && !LevelEditorController.isLevelCompleted);
        // A hit by the front wheel does not count at the finish, only the bike body does.
        Hit("Finish", "coll_front_wheel");
        Assert.False(LevelEditorController.isLevelCompleted);
        // Two more body hits complete the level, and the completion is logged only once.
        Hit("Finish", "BikeCollisionBody");
        Hit("Finish", "BikeCollisionBody");
        Host.Frame();
        Assert.True(LevelEditorController.isLevelCompleted);
        Assert.Single(Host.Log, l => l.EndsWith("editor complete...."));
    }

    [Fact]
    public void EditorSoundsPlayOnceLoopAndStop()
    {
        using var _ = Open("LevelEditor");
        var g = GameObject.Find("EditorSound");
        var a = g.GetComponent<AudioSource>();
        // Checksound plays clip number 1 once without looping, and it ends between 0.45 and 0.55
        // s.
        g.SendMessage("Checksound", 1);
        Assert.Equal(new[] { "c1" }, a.played.Select(c => c.name));
        Assert.True(a.isPlaying && !a.loop);
        Host.Run(0.45f);
        Assert.True(a.isPlaying);
        Host.Run(0.1f);
        Assert.False(a.isPlaying);
        // Checksoundloop loops clip number 2 until Stopsound stops it.
        g.SendMessage("Checksoundloop", 2);
        Assert.Equal("c2", a.played.Last().name);
        Assert.True(a.isPlaying && a.loop);
        g.SendMessage("Stopsound");
        Assert.False(a.isPlaying);
    }
}
