/*
 * Drives the game's config start-up end to end. Serve stands up a local HTTP server that hands out
 * the shipped config with chosen text swaps and a small PNG for every other path. Launch rebuilds
 * the first scene, lets a test change the GameConfigs component while the scene is built, and runs
 * simulated time. Tests then read the statics the config fills, along with the Android calls,
 * analytics hits, opened URLs and log lines the host records. Because the config lists and some
 * flags are static, Launch clears them before each run, and each new Serve closes the previous
 * server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;
using Prime31;
using UnityEngine.Advertisements;

public class ConfigTests
{
    /// <summary>
    /// The one live server, kept static so the next Serve can close it before opening a new one.
    /// </summary>
    static HttpListener server;
    /// <summary>
    /// Paths requested of the current server in arrival order, added from the server's task and
    /// cleared by each Serve.
    /// </summary>
    static readonly List<string> Asked = new List<string>();
    static List<string> Hits => Analytics.hits;
    static string Scene => Application.loadedLevelName;

    // A server here, noting the paths asked (Asked): "c.xml" is the shipped config, swapped, images pointed here; the rest a 3x5 PNG.
    static string Serve(params string[] swaps)
    {
        // Binding port 0 lets the system pick a free port. The listener is stopped right away so
        // HttpListener can take that port.
        var t = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0); t.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)t.LocalEndpoint).Port + "/"; t.Stop();
        // Every link to the more-games host in the shipped config now points at this server, so
        // images and links are requested here and can be checked.
        string xml = Resources.Load<TextAsset>("allcommon").text.Replace("http://moregames.example/", url);
        // Swaps come in pairs, old text then new, applied in order to every occurrence. For
        // example ("lcaddelay=\"1.3", "lcaddelay=\"3") sets that attribute to 3. An odd count
        // makes swaps[i + 1] run past the array.
        for (int i = 0; i < swaps.Length; i += 2) xml = xml.Replace(swaps[i], swaps[i + 1]);
        // Closing the previous listener makes its GetContext throw, which ends that server's loop.
        server?.Close(); Asked.Clear();
        var s = server = new HttpListener(); s.Prefixes.Add(url); s.Start();
        System.Threading.Tasks.Task.Run(() =>
        {
            for (;;)
            {
                var c = s.GetContext(); Asked.Add(c.Request.Url.AbsolutePath);
                // Only /c.xml gets the config. Every other path gets a 3x5 PNG, which tests
                // recognise by its width 3 or height 5.
                c.Response.OutputStream.Write(c.Request.Url.AbsolutePath == "/c.xml" ? Encoding.UTF8.GetBytes(xml) : new Texture2D(3, 5).EncodeToPNG());
                c.Response.Close();
            }
        });
        return url;
    }

    // A new launch of BuildFirst's scene with the Inspector's changes.
    static gameConfigs Launch(Action<gameConfigs> inspector = null, float seconds = 0.2f)
    {
        Play.Fresh();
        // These lists are static and filled from the config, so without clearing they would carry
        // the last launch's entries into the next asserts.
        foreach (var l in new[] { gameConfigs.MENUfs, gameConfigs.INGAMEfs, gameConfigs.LEVELCOMPLETEfs, gameConfigs.LEVELFAILfs, GameConfigs2015.FreeCashGames })
            l.Clear();
        GameConfigs2015.FreeCashCoins.Clear(); GameConfigs2015.MoreGameImages.Clear();
        // The private static firstTimeAdmob is set back to true through reflection, as a fresh
        // launch has it.
        typeof(gameConfigs).GetField("firstTimeAdmob", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        // The inspector change runs as part of building the scene, so fields such as xmlPaths3 or
        // backupLink are already changed when the scene loads and runs.
        Host.Scene(Scenes.First, () => { Scenes.BuildFirst(); inspector?.Invoke(Play.Find<gameConfigs>("GameConfigs")); });
        Host.LoadScene(Scenes.First); Host.Run(seconds);
        // This returns the static instance rather than the component found above. The first test
        // checks that it is still alive after the menu loads.
        return gameConfigs.mee;
    }

    /// <summary>
    /// True when any recorded Android call has this method and exactly these arguments, in this
    /// order.
    /// </summary>
    static bool Called(string method, params object[] args) => AndroidJavaClass.Calls.Any(c => c.method == method && c.args.SequenceEqual(args));
    static int Count(string method) => AndroidJavaClass.Calls.Count(c => c.method == method);

    [Fact]
    public void StartLoadsTheServersConfigThenTheMenu()
    {
        // Each pair rewrites one value of the shipped config, and the asserts below read the new
        // values back. For example, "1_7_13" to "4_5" makes ratingPopupInThisLevels start at 4.
        // Likewise coins="1000" to "800" gives both DiscountCoins and RateCoins 800.
        string url = Serve("eversion=\"1.0", "eversion=\"2.5", "lcaddelay=\"1.3", "lcaddelay=\"3", "1_7_13", "4_5", "Count=\"950", "Count=\"7",
            "isMulti=\"true", "isMulti=\"false", "and get 500", "500", "coins=\"1000", "coins=\"800", "fb/", "fb/2");
        var c = Launch(g => g.xmlPaths3 = url + "c.xml", 1);
        // A first launch stores the install flag, logs the install report, reads the version and
        // passes the ad id and game name to the device, all without a toast.
        Assert.True(PlayerPrefs.GetString("firsttimeinstall") == "true" && Host.Log.Any(l => l.Contains("install to server"))
            && Called("getVersionName") && Called("SetIDsToJar", "admob-test-id", "Bike Race") && Count("showUnityMsg") == 0);
        // Concatenating the four pages in order checks both which action each page got and that no
        // page got extra entries.
        Assert.Equal(new[] { gameConfigs.ACTION_Chart, gameConfigs.ACTION_Chart, gameConfigs.ACTION_Admob, gameConfigs.ACTION_Admob },
            gameConfigs.MENUfs.Concat(gameConfigs.INGAMEfs).Concat(gameConfigs.LEVELCOMPLETEfs).Concat(gameConfigs.LEVELFAILfs));
        Assert.Equal((3f, "2.5", 7, false, "Download 500 coins free", "http://share.example/bikemaster3d/fb/2"),
            (gameConfigs.LcAdDelay, gameConfigs.playStoreVersion, gameConfigs.countToFetchTopLevels, gameConfigs.isMultiPlayerFunRequire,
            gameConfigs.DownloadGameText, gameConfigs.shareDynamicLink));
        // The exit link is the config's exit path under this server's address. After one second
        // the game is still on the first scene.
        Assert.Equal((800, 800, 4, 10, url + "exit", Scenes.First),
            (c.DiscountCoins, c.RateCoins, c.ratingPopupInThisLevels[0], c.sharePopupInThisLevels[0], ExitPageImage.linkToTryMe, Scene));
        // By 2.2 seconds the menu is loaded and the config object is still alive, so it outlived
        // the scene change.
        Host.Run(1.2f); Assert.True(Scene == Scenes.Menu && c && GameObject.Find("ExitPage"));
    }

    [Fact]
    public void ConfigFallsBackToBackupThenResourcesMenuAdFirst()
    {
        // Setting need to true makes the menu ad image load, which Asked records right after the
        // config.
        string url = Serve("need=\"false", "need=\"true");
        // Only the backup link points here, so the primary fetch fails first and is reported as
        // gamexml/s3error.
        Launch(g => g.backupLink = url + "c.xml", 0.5f);
        Assert.Equal(("gamexml/s3error", url + "menuad", Scenes.Menu), (Hits[0], gameConfigs.menuAdClickLink, Scene));
        Assert.Equal(new[] { "/c.xml", "/menuad/landscape.jpg" }, Asked.Take(2));
        // A second launch with no changes fails both sites and reports gamexml/backupsiteerror. It
        // then uses the config in resources, whose exit link keeps the unswapped host.
        Launch(); Assert.Equal(("gamexml/backupsiteerror", "http://moregames.example/exit"), (Hits[1], ExitPageImage.linkToTryMe));
        gameConfigs.moreGames(); Assert.False(ExitPageImage.obj.moregamesPop.activeSelf);
    }

    [Fact]
    public void NoConfigForcesMenuAtTenSecondsTestBuildToasts()
    {
        Launch(g =>
        {
            // With no resources file under that name, no config can load. The testing build with
            // placeholder ad id and game name raises four toasts.
            g.testingBuild = true; g.adMobID = "admobid"; g.gameName = "yourgamename"; g.xmlNameInResouse = "none";
            // The install is marked as done beforehand, which is why no install report is logged.
            PlayerPrefs.SetString("firsttimeinstall", "true");
        }, 9.5f);
        Assert.Equal((4, false, Scenes.First), (Count("showUnityMsg"), Host.Log.Any(l => l.Contains("install to server")), Scene));
        // The game waits on the first scene at 9.5 seconds, and the menu is forced in by 10.5.
        Host.Run(1); Assert.Equal(Scenes.Menu, Scene);
    }

    [Fact]
    public void RunActionsPlaysEachPagesAdsHitsAndEvents()
    {
        // The swapped version 2.0.1 leads the menu to raise the update popup once (PopupFor
        // updategamenow).
        var c = Launch(g => g.xmlPaths3 = Serve("eversion=\"1.0", "eversion=\"2.0.1", "34\"", "34a\"") + "c.xml");
        // Hits are cleared after the launch so the list below starts with the menu page's own
        // hits.
        Hits.Clear(); Host.Run(2.1f); // the menu's start runs its page
        Assert.Equal(Scenes.Menu, Scene);
        Assert.True(Count("SHOWPOPUP") == 1 && GameConfigs2015.mee.PopupFor == PopupShownEvent.updategamenow
            && Called("getReferrernow") && PlusButtonsAPIExample.mee.created);
        // The arguments 3 and 1 show up in the hits below as W1L3.
        c.runActions(gameConfigs.INGAME_page, 3, 1); c.runActions(gameConfigs.LEVELCOMPLETE_page, 3, 1);
        c.runActions(gameConfigs.LEVELFAIL_page, 3, 1);
        // Each page's ad result comes before its pagesn hit. The in-game, complete and fail pages
        // then add their own counters tagged W1L3.
        Assert.Equal(new[] { "ADS2/Unity/done", "pagesn/Menu", "ADS2/Unity/done", "pagesn/INGame", "myUnique/W1L3", "myAllUsers/W1L3",
            "ADS2/admob/notready", "pagesn/LComplete", "myLCs/W1L3", "ADS2/admob/notready", "pagesn/LFail", "myLFs/W1L3" }, Hits);
        Assert.Equal((4, 2, 1, true), (Advertisement.shown.Count, Count("SHOWADMOB"), Count("LOADADMOB"), PlusButtonsAPIExample.mee.shown));
        Assert.Contains("Log: Orin in Rotation Mode=1", Host.Log);

        // Uninitialized Unity ads make the menu report notready, and the update popup is not
        // raised a second time.
        Advertisement.isInitialized = false; Hits.Clear(); c.runActions(gameConfigs.MENU_page);
        Assert.Equal(("ADS2/Unity/notready", 1), (Hits[0], Count("SHOWPOPUP")));
        // With no-ads bought, the in-game and fail pages show neither Unity nor admob ads, so both
        // counts stay as they were.
        Advertisement.isInitialized = true; PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
        c.runActions(gameConfigs.INGAME_page); c.runActions(gameConfigs.LEVELFAIL_page);
        Assert.Equal((4, 2), (Advertisement.shown.Count, Count("SHOWADMOB")));
        // Off mobile, a page run sends no hits at all. ForMobile is set back right after so later
        // code sees it on.
        Hits.Clear(); gameConfigs.ForMobile = false;
        c.runActions(gameConfigs.LEVELFAIL_page); gameConfigs.ForMobile = true;
        Assert.Empty(Hits);
    }

    [Fact]
    public void GameConfigs2015PrefsSignInMoreGamesAndHits()
    {
        // isNewUser is set before launch and is still true after it. The relaunch below clears it.
        GameConfigs2015.isNewUser = true;
        Launch();
        // A new player gets these starting values, with the open and login counters at 1.
        Assert.Equal(("false", 0, 10, 3, 1, 1, 1, true), (PlayerPrefs.GetString("noadsdata"), PlayerPrefs.GetInt(GameEnums.Distance),
            PlayerPrefs.GetInt(GameEnums.Coins), PlayerPrefs.GetInt(GameEnums.Keys), PlayerPrefs.GetInt(GameEnums.missionsUnlocked),
            PlayerPrefs.GetInt("gameOpenCount"), PlayerPrefs.GetInt("fbloginandinvite"), GameConfigs2015.isNewUser));
        // Index 1 of the more-games lists is the resources config's second game. Free cash holds a
        // single game worth 500 coins.
        Assert.Equal(("http://moregames.example/images/gametwo.jpg", GameConfigs2015.getLinkToUrl("com.example.gametwo"), "com.example.gamethree", 500),
            (GameConfigs2015.allMoregamesImgData[1], GameConfigs2015.allMoregamesLinkData[1], GameConfigs2015.FreeCashGames.Single(),
            GameConfigs2015.FreeCashCoins.Single()));
        // Sign-in completes a frame after authenticate and stores playersucess. Sign-out removes
        // the key.
        PlayGameServices.authenticate(); Host.Frame(); Assert.Equal("playersucess", PlayerPrefs.GetString(GameConfigs2015.PGS_KEY));
        PlayGameServices.signOut(); Assert.False(PlayerPrefs.HasKey(GameConfigs2015.PGS_KEY));
        // Without a device account, sign-in fails and also removes a key left from before.
        PlayerPrefs.SetString(GameConfigs2015.PGS_KEY, "x"); PlayGameServices.deviceAccount = null;
        PlayGameServices.authenticate(); Host.Frame(); Assert.False(PlayerPrefs.HasKey(GameConfigs2015.PGS_KEY));
        // Relaunching with an account signs in again and counts a second open and a second login.
        PlayerPrefs.SetString(GameConfigs2015.PGS_KEY, "x"); PlayGameServices.deviceAccount = "player";
        Host.LoadScene(Scenes.First); Host.Frame();
        Assert.Equal((true, false, 2, 2),
            (PlayGameServices.isSignedIn(), GameConfigs2015.isNewUser, PlayerPrefs.GetInt("gameOpenCount"), PlayerPrefs.GetInt("fbloginandinvite")));
        Hits.Clear(); gameConfigs.currentLevelThemeNoU5 = 2; gameConfigs.currentLevelNumberU5 = 4;
        // myUniquefun is called twice but reports once, while each other call reports once. The
        // tag W2L4 comes from theme 2, level 4.
        GameConfigs2015.myQuitsfun(); GameConfigs2015.myPurchasesfun(); GameConfigs2015.myUniquefun(); GameConfigs2015.myUniquefun();
        GameConfigs2015.myClicksfun("c"); GameConfigs2015.myMultifun("m");
        Assert.Equal(new[] { "myQuits/W2L4", "myPurchases/W2L4", "myUnique/W2L4", "Clicks/c", "MultiPlay/m" }, Hits);
    }

    [Fact]
    public void GameConfigs2015AnswersCodesPopupsReferrersEmails()
    {
        Launch();
        var g = GameConfigs2015.mee; var coins = Scenes.Add<TextMesh>(Scenes.Make("totalcoins"));
        // The repeated code gets the already-used toast. Four codes give four toasts, and the coin
        // total is written both to prefs and to a TextMesh named totalcoins.
        foreach (var code in new[] { "yes", "yes", "bad", "timuzcoins393" }) g.onPromoCode(code);
        Assert.Equal((4, true, 10275, "10275"),
            (Count("showUnityMsg"), Called("showUnityMsg", "Promo Code already used..!"), PlayerPrefs.GetInt("totalCoins_BM"), coins.text));

        var got = new List<string>();
        // Every static GoHome event is found by reflection and given a handler that records its
        // name. The expected string therefore lists, in order, the events the answers raised.
        var events = typeof(GameConfigs2015).GetEvents().Where(v => v.EventHandlerType == typeof(GameConfigs2015.GoHome)).ToList();
        events.ForEach(v => v.AddEventHandler(null, (GameConfigs2015.GoHome)(() => got.Add(v.Name))));
        foreach (var (p, a) in new[] { (PopupShownEvent.FreeCash, "yes"), (PopupShownEvent.Rematch, "yes"), (PopupShownEvent.Rematch, "no"),
            (PopupShownEvent.Decline, ""), (PopupShownEvent.OpponentQuit, ""), (PopupShownEvent.OpponentConnectionLost, ""), (PopupShownEvent.YouConnectionLost, ""),
            (PopupShownEvent.updategamenow, "yes"), (PopupShownEvent.Default, "Yes"), (PopupShownEvent.Default, "no") })
        {
            g.PopupFor = p; g.OnPopupClicked(a);
        }
        // Nulling the private fields of the same names drops the handlers, so they do not outlive
        // this test.
        events.ForEach(v => typeof(GameConfigs2015).GetField(v.Name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null));
        Assert.Equal("DownloadFreeCashGame GotRematchEvent DeclinedRematchEvent GoHomeEvent MultiPlayerWonEvent MultiPlayerWonEvent MultiPlayerFailEvent",
            string.Join(" ", got));
        // Only two answers open links: the free-cash game's store link and the market page.
        Assert.Equal(new[] { GameConfigs2015.getLinkToUrl("com.example.gamethree"), "market://details?id=com.example.bikerace" }, Host.OpenedUrls);
        // The Default popup answered Yes requests the unlock-all purchase, and after all the
        // answers PopupFor is back to Default.
        Assert.Equal(("com.example.gamethree", gameConfigs.mee.unlockAllBikeID, PopupShownEvent.Default),
            (PlayerPrefs.GetString("IsGameInstalling"), GoogleIAB.requested.Single(), g.PopupFor));

        // A non-empty referrer is sent a frame later and logged with its value.
        g.myreferrer("site_ad"); Host.Frame(); g.myreferrer("");
        Assert.Contains(Host.Log, l => l.EndsWith("trying now..=site_ad"));
        // A sentref of yes set beforehand is still yes after another referrer.
        Host.Frame(); PlayerPrefs.SetString("sentref", "yes"); g.myreferrer("other");
        // Both email calls log a line, whatever the text is.
        g.OnEmail("a@b.c"); g.OnEmail("no");
        Assert.Equal(("yes", 2), (PlayerPrefs.GetString("sentref"), Host.Log.Count(l => l.Contains(" email "))));
    }

    [Fact]
    public void ExitPageTogglesPerSceneOpensLinkMailsFeedbackQuits()
    {
        string url = Serve();
        Launch(g => g.xmlPaths3 = url + "c.xml"); var e = ExitPageImage.obj;
        Assert.False(e.exitPop.activeSelf || e.ingameExitPop.activeSelf || e.editorExitPop.activeSelf);
        // Height 5 shows that all three exit images came from this server's 3x5 PNG.
        Assert.All(new[] { e.img, e.img2, e.leditorImage }, i => Assert.Equal(5, i.overrideSprite.texture.height));
        e.AfterClick(); Assert.Equal(url + "exit", Host.OpenedUrls.Single());
        // After 2.5 seconds the menu is loaded, and there Show opens the exit page itself.
        Host.Run(2.5f); e.Show();
        Assert.True(e.gameObject.activeSelf && gameConfigs.ismoreGamesShowing);
        e.ExitNo(); Assert.False(e.gameObject.activeSelf || gameConfigs.ismoreGamesShowing);
        e.showMoreGames(); Assert.True(e.moregamesPop.activeSelf && e.MoreGames.text == "More\nGames" && gameConfigs.ismoreGamesShowing);
        e.ExitNo(); Assert.False(e.moregamesPop.activeSelf || gameConfigs.ismoreGamesShowing);
        // Show while more games is open closes it instead of opening the exit page.
        e.showMoreGames(); e.Show(); Assert.False(e.moregamesPop.activeSelf || gameConfigs.ismoreGamesShowing);
        Host.Scene("LevelEditor", () => Scenes.Add<LevelEditorController>(Scenes.Make("LEDITOR_CONTROLLER")));
        Host.LoadScene("LevelEditor"); e.Show();
        // In the level editor, Show opens the editor's own pop and stops time. Hide sets timeScale
        // back to 1.
        Assert.True(e.editorExitPop.activeSelf && Time.timeScale == 0);
        e.Hide(); Assert.True(!e.gameObject.activeSelf && Time.timeScale == 1);
        PlayerPrefs.SetInt("levelsUnlocked_WA", 4); e.FeedBack();
        // The feedback mail carries the unlocked count as 4_0 and an empty UID.
        Assert.True(Called("sendGmail", "Bike Racing FeedbackStandard UID=", "\n\n\nLevels Unlocked=4_0 UID=,\n."));
        e.ExitYes(); Assert.Equal("Log: Quit", Host.Log.Last());
    }

    [Fact]
    public void LanguageSetupReadsTheTableAndSwitchesLanguages()
    {
        Launch(); var l = languageSetup.langObj;
        // Only english is loaded, and a missing key gives an empty string.
        Assert.Equal(("english", "english", "More\nGames", ""),
            (l.languagesList.Single(), PlayerPrefs.GetString("selectedLanguage"), l.getNsetText("more"), l.getNsetText("missing")));
        // This counts raises. Across the table load and both setLanguage calls it is raised twice,
        // and german, which the table lacks, logs an error.
        int raised = 0; languageSetup.langSetup count = () => raised++;
        languageSetup.languageSetupEvent += count;
        PlayerPrefs.SetString("selectedLanguage", "french"); l.ExecuteText("key\tEnglish\tFrench\r\nyes\tYes\tOui\r\n");
        Assert.Equal("Oui", l.getNsetText("yes"));
        l.setLanguage("English"); l.setLanguage("german");
        languageSetup.languageSetupEvent -= count;
        Assert.Equal((2, "Yes", true), (raised, l.getNsetText("yes"), Host.Log.Contains("Error: Language not found")));
        // With the table gone, every lookup gives an empty string.
        languageSetup.AllAttributes = null; l.setLanguage("german"); Assert.Equal("", l.getNsetText("yes"));
    }

    [Fact]
    public void SharingReachesTheDeviceAndMoreGamesAwaitsItsImage()
    {
        // The call log is cleared after launch so only the share calls below are compared.
        var c = Launch(g => g.xmlPaths3 = Serve() + "c.xml"); AndroidJavaClass.Calls.Clear();
        c.ShareNativePopup("l", "G", "D", "");
        c.shareWhatsapp("w"); c.shareTwitter("t"); c.shareFBMessenger("f");
        c.showCustomPopup("m", "y", "n"); c.showCustomPopup("m", "y", "n", "T");
        c.usePromoCode("p", "c");
        var tex = new Texture2D(2, 3); gameConfigs.StartShareIntent("c", "m", tex);
        // The texture reaches the device as its PNG bytes in base64.
        Assert.Equal("nativeshare:l,G\nD shareWhatsapp:w shareTwitter:t shareFBMessenger:f SHOWPOPUP:m,y,n SHOWPOPUP:m,y,n,T showPromoCode:p,c "
            + "StartShareIntentMedia:c,m,," + Convert.ToBase64String(tex.EncodeToPNG()) + ",,False,1",
            string.Join(" ", AndroidJavaClass.Calls.Select(x => x.method + ":" + string.Join(",", x.args))));
        gameConfigs.moreGames(); var e = ExitPageImage.obj;
        // Width 3 shows that the more-games image came from this server.
        Assert.True(e.moregamesPop.activeSelf && e.MoreGames.text == "More\nGames" && e.mgImg1.overrideSprite.texture.width == 3);
    }
}
