/*
 * The start: loads the first scene as the host would, then plays as a player would, printing each
 * step: config and menu, Play, level 1, Ride, the race through a star, a save point and the
 * finish, and Next Level back to the menu with level 2 open.
 */
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Prints the reason and returns 1, which Main passes on as the exit code of a failed run.
    /// </summary>
    static int Fail(string why) { Console.WriteLine("FAILED: " + why); return 1; }

    public static int Main()
    {
        // The scene builders must be registered before the first LoadScene, since loading a scene
        // by name builds it from them.
        Scenes.Register();
        Host.LoadScene(Scenes.First);
        Host.Run(3);
        if (Application.loadedLevelName != Scenes.Menu) return Fail("the menu did not load");
        // A "Backup ERROR" line in the host's log marks the config as read from the local
        // fallback; without one it is reported as remote.
        bool local = Host.Log.Any(l => l.Contains("Backup ERROR"));
        Console.WriteLine($"1. Config loaded from {(local ? "the local Resources fallback" : "a remote address")}: share link {gameConfigs.shareDynamicLink}, level complete ad delay {gameConfigs.LcAdDelay} s");
        Console.WriteLine($"2. Menu scene {Application.loadedLevelName} loaded; coins {PlayerPrefs.GetInt(StoreManager.TotalCoins)}");

        // The half second lets the level page's lock check, which waits a frame after opening, run
        // before level 2's isLocked is read.
        Host.Click(GameObject.Find("playBtn"));
        Host.Run(0.5f);
        var level2 = GameObject.Find("Level_2").GetComponent<LoadLevel>();
        Console.WriteLine($"3. Play: level page open, level 2 {(level2.isLocked ? "locked" : "open")}");

        Host.Click(GameObject.Find("Level_1"));
        Host.Run(0.5f);
        // levelToLoad is 0-based (GoUpgradePage stores level - 1), so choosing level 1 should
        // print 0.
        Console.WriteLine($"4. Level 1 chosen: upgrade page open = {GameObject.Find("UpgradePage") != null}, levelToLoad {LevelsManager.levelToLoad}");

        Host.Click(GameObject.Find("Ride"));
        Host.Run(0.5f);
        if (Application.loadedLevelName != Scenes.Race) return Fail("the race did not load");
        Console.WriteLine($"5. Ride: race scene {Application.loadedLevelName} loaded with {RBike.obj.name}");

        // The bike's BikeCollisionBody child, built by Scenes.Bike, is the object every trigger
        // below is fired with.
        var body = RBike.obj.transform.Find("BikeCollisionBody").gameObject;
        Host.Trigger2D(GameObject.Find("StarTrigger"), body);
        Host.Frame();
        Console.WriteLine($"6. Star passed: stars collected {GameController.starsCollected}");
        Host.Trigger2D(GameObject.Find("SaveTrigger"), body);
        // Vector3.one here would mean no save point was recorded.
        Console.WriteLine($"7. Save point passed: save point at {GameController.savepoint}");
        Host.Trigger2D(GameObject.Find("Finish"), body);
        // A full second passes after the finish, so that the complete page's delayed actions have
        // time to run before coins and the highest unlocked level (StoreManager's two keys) are
        // printed.
        Host.Run(1);
        Console.WriteLine($"8. Finish: level completed = {GameController.isLevelCompleted}, coins {PlayerPrefs.GetInt(StoreManager.TotalCoins)}, highest unlocked level {PlayerPrefs.GetInt(StoreManager.LevelsData)}");

        // NextLevel is called on the page directly rather than through a click.
        GameObject.Find("LevelComplete").GetComponent<LevelComplte_BikeMaster>().NextLevel();
        Host.Run(0.5f);
        // The ?. turns a missing Level_2 into null, so the check below reports a failure instead
        // of throwing.
        level2 = GameObject.Find("Level_2")?.GetComponent<LoadLevel>();
        if (Application.loadedLevelName != Scenes.Menu || level2 == null || level2.isLocked) return Fail("level 2 is not open on the menu's level page");
        Console.WriteLine("9. Next Level: back on the menu's level page, level 2 open");
        // 0 means every step passed.
        return 0;
    }
}
