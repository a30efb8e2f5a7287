/*
 * Plays multiplayer matches from the menu into the race. Race builds the race scene with a map,
 * two pointers, start text, an inactive opponent bike, and three worlds of two levels each. Load
 * picks a multiplayer world on the menu, presses Ride and returns the race's BikeUpgrade. Messages
 * go through RealtimeMultiplayer: Outbox holds what this side sent and DeliverFromOpponent feeds
 * in the opponent's. That lets each case put the opponent's "loaded" before or after Ride, then
 * check the countdown, position sending, map pointers and world loading.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MultiplayerTests
{
    static Texture[] Skins() => new Texture[] { new Texture2D(4, 4), new Texture2D(4, 4) };

    // A match's race scene: the example's race plus map, start text, opponent's bike and worlds 3-5.
    static void Race()
    {
        Scenes.BuildRace();
        var b = Play.Find<BikeUpgrade>("Bikes");
        // bikes[1] is the bike Load picks (current_bike 2), so its x of 20 becomes StartPosition;
        // FinalPosition 300 gives the distance of 280 seen before a frame runs.
        b.bikes[1].transform.position = new Vector3(20, 0, 0);
        b.helmets = Skins(); b.jackets = Skins(); b.pants = Skins();
        b.FinalPosition = new Vector3(300, 0, 0);
        b.Pause = Scenes.Make("Pause");
        b.MultiPlayerMap = Scenes.Make("Map", null, false);
        b.PointerSelf = Scenes.Make("PointerSelf", b.MultiPlayerMap);
        // The self pointer starts at the map's left end, x -500; the pointer case expects progress
        // from 0 to 1 to map onto x -500 to 500.
        b.PointerSelf.transform.localPosition = new Vector3(-500, 300, 0);
        b.PointerOpponent = Scenes.Make("PointerOpponent", b.MultiPlayerMap);
        b.StartText = Scenes.Add<Text>(Scenes.Make("StartText", null, false));
        b.OpponentBike = Scenes.Bike<RBikeOpponent>("OpponentBike", null).gameObject;
        Scenes.Add<CollisionTester2D>(Scenes.Make("CollisionTester2D", b.OpponentBike));
        Scenes.Add<RCollisionTester>(Scenes.Make("RCollisionTester", b.OpponentBike));
        b.OpponentBike.SetActive(false);
        Play.Find<LevelsManager>("LevelsManager").MultiPlayerWorldList = new[] { 3, 4, 5 }.Select(w => new MultiPlayerPackage
        {
            Levels = new[] { 0, 1 }.Select(i =>
            {
                var level = Scenes.LevelPrefab("MP" + w + i);
                level.transform.position = new Vector3(0, w, i); // finish at (200, w, i)
                return new MultiPlayerWorlds { Level = level, SkyBox = new Material { name = "Sky" + w + i } };
            }).ToArray()
        }).ToArray();
    }

    // From the menu (DemoGUI and the loading screen kept from the first scene): a multiplayer world's button, then Ride.
    static BikeUpgrade Load(int world = 3, bool opponentFirst = false)
    {
        // Each Load clears the pause flag and picks bike 2. The first scene is loaded only when
        // the menu is not already up, so a second Load after Home uses the menu reached through
        // GoHome.
        BikeUpgrade.IsGamePaused = false; BikeUpgrade.current_bike = 2;
        Host.Scene(Scenes.Race, Race);
        if (Application.loadedLevelName != Scenes.Menu) { Host.LoadScene(Scenes.First); Host.Run(3); }
        Menu_BikeMaster.instance.selectMultiPlayerWorldRef.SelectWorld(world);
        // Delivering "loaded" before Ride means the opponent is already waiting when the race
        // scene starts.
        if (opponentFirst) RealtimeMultiplayer.DeliverFromOpponent("loaded");
        Host.Click(GameObject.Find("Ride"));
        Host.Frame();
        return BikeUpgrade.Instance;
    }

    [Fact]
    public void ConnectingWaitsForTheOpponentThenStartsTheCountdown()
    {
        Play.Fresh();
        var b = Load();
        Assert.True(BikeUpgrade.IsGamePaused);
        Assert.True(b.StartText.gameObject.activeSelf);
        // Until the opponent arrives, the race stays paused: CONNECTING shows first, then from 0.1
        // s WAITING with one to three dots cycling every 0.2 s. The loading screen stays up until
        // the opponent's "loaded" hides it.
        Assert.Equal("CONNECTING", b.StartText.text);
        Assert.Equal(new[] { "loaded" }, RealtimeMultiplayer.Outbox);
        Host.Run(0.1f);
        foreach (var dots in new[] { ".", "..", "...", "." })
        {
            Assert.Equal("WAITING" + dots, b.StartText.text);
            Host.Run(0.2f);
        }
        Assert.True(loading.Instance.screen.activeSelf);
        RealtimeMultiplayer.DeliverFromOpponent("loaded");
        Assert.False(loading.Instance.screen.activeSelf);
        Host.Run(0.5f);
        Assert.StartsWith("WAITING", b.StartText.text);
        Host.Run(0.6f);
        Assert.Equal("1", b.StartText.text);

        // Home, and a second match waits for its own opponent.
        GameController.Instance.levelFailPage.GoHome(); Host.Frame(); Host.Frame();
        Assert.False(loading.Instance.screen.activeSelf);
        b = Load();
        Host.Run(1.5f);
        Assert.StartsWith("WAITING", b.StartText.text);
    }

    [Fact]
    public void OpponentBikeAndMapShowAndTheChosenBikeIsTheStart()
    {
        Play.Fresh();
        var b = Load();
        var o = b.OpponentBike.GetComponent<RBikeOpponent>();
        Assert.False(b.Pause.activeSelf);
        Assert.True(b.MultiPlayerMap.activeSelf);
        Assert.True(b.OpponentBike.activeSelf);
        Assert.Same(b.helmets[1], o.helmet.material.mainTexture);
        Assert.Same(b.jackets[1], o.jacket.material.mainTexture);
        Assert.Same(b.pants[1], o.pant.material.mainTexture);
        Assert.False(b.OpponentBike.GetComponentInChildren<CollisionTester2D>().enabled);
        Assert.False(b.OpponentBike.GetComponentInChildren<RCollisionTester>().enabled);
        // StartPosition comes from the chosen bike at x 20, and 280 is FinalPosition 300 minus 20,
        // read before a frame replaces the finish with the level's own.
        Assert.Equal(new Vector3(20, 0, 0), b.StartPosition);
        Assert.Equal(280, b.distance);
    }

    [Fact]
    public void CountdownStartsAtOnceWhenTheOpponentIsThereAndOnlyOnce()
    {
        Play.Fresh();
        var b = Load(opponentFirst: true);
        Assert.False(loading.Instance.screen.activeSelf);
        Host.Run(0.5f);
        foreach (var tick in new[] { "1", "2", "3", "Go" })
        {
            Assert.Equal(tick, b.StartText.text);
            Assert.True(BikeUpgrade.IsGamePaused);
            // A position message during each tick must not restart the countdown: 1, 2, 3 and Go
            // follow a second apart, with the game paused throughout.
            RealtimeMultiplayer.DeliverFromOpponent("pos:0,0,0"); // no second countdown
            Host.Run(1);
        }
        Assert.False(BikeUpgrade.IsGamePaused);
        Assert.False(b.StartText.gameObject.activeSelf);
        Assert.Contains("MultiPlay/MatchStarted", Analytics.hits);
    }

    [Fact]
    public void RacingSendsThisBikeAndMovesOpponentAndPointers()
    {
        Play.Fresh();
        var b = Load(opponentFirst: true);
        Host.Run(0.9f);
        Assert.Equal(new[] { "loaded" }, RealtimeMultiplayer.Outbox);
        // Nothing has been sent 0.9 s in; within the next 0.25 s this bike's position goes out
        // twice.
        b.Bike.transform.position = new Vector3(65, 0, 0);
        Host.Run(0.25f);
        Assert.Equal(new[] { "loaded", "pos:65,0,0", "pos:65,0,0" }, RealtimeMultiplayer.Outbox);
        RealtimeMultiplayer.DeliverFromOpponent("pos:110,2,0");
        Assert.Equal(new Vector3(110, 2, 0), b.OpponentBike.transform.position);
        Host.Frame();
        // Progress runs from the start at x 20 over a distance of 180. This bike at 65 is at
        // 45/180 = 0.25, so x = -500 + 0.25 × 1000 = -250. The opponent at 110 is at 90/180 = 0.5,
        // giving 0.
        Assert.Equal(new Vector3(-250, 300, 0), b.PointerSelf.transform.localPosition); // 45/180
        Assert.Equal(new Vector3(0, 300, 0), b.PointerOpponent.transform.localPosition); // 90/180
        RealtimeMultiplayer.DeliverFromOpponent("pos:1000,0,0");
        Host.Frame();
        Assert.Equal(500, b.PointerOpponent.transform.localPosition.x); // clamped to 1
    }

    [Fact]
    public void WorldsThreeToFiveLoadTheirLevelSkyAndFinish()
    {
        foreach (int w in new[] { 3, 4, 5 })
        {
            Play.Fresh();
            // levelToLoad 1 picks Levels[1] in world w's package, which sits at index w - 3. Fog
            // is switched on first so that the load turning it off can be seen.
            LevelsManager.levelToLoad = 1;
            RenderSettings.fog = true;
            var b = Load(w);
            var lm = Play.Find<LevelsManager>("LevelsManager");
            var level = lm.MultiPlayerWorldList[w - 3].Levels[1];
            Assert.NotNull(GameObject.Find(level.Level.name + "(Clone)"));
            Assert.Same(level.SkyBox, RenderSettings.skybox);
            Assert.False(RenderSettings.fog);
            Assert.True(lm.Level_obj[0].activeSelf);
            Host.Frame();
            // After one frame the finish becomes the level's (200, w, 1), so the distance is 200 -
            // 20 = 180 in every world.
            Assert.Equal(new Vector3(200, w, 1), b.FinalPosition);
            Assert.Equal(180, b.distance);
        }
    }
}
