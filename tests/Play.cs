/*
 * What every test shares: a fresh world with the example's scenes registered, and the game's
 * static state as a new start of the game has it.
 */
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>A new start: an empty world, the example's three scenes, and the game's statics as on a first run,
    /// but with level 1 picked (levelToLoad 0, not a first run's 9, which is past the example's one level).</summary>
    public static void Fresh()
    {
        Host.Reset();
        Scenes.Register();
        GameController.isLevelCompleted = false; GameController.savepoint = Vector3.one;
        GameController.starsCollected = GameController.totalFails = 0;
        BS_Menu.isNextLevelClicked = BS_Menu.isFromNextscene = BS_Menu.directClick = false;
        AllMenuController_BikeMaster.startwithPage = 0;
        Menu_BikeMaster.IsMultiPlayer = false; SelectWorld_BM.selectedWorld = 1;
        LevelsManager.levelToLoad = 0; LevelSelection_BikeMaster.SelectedLevel = 1;
        BikeUpgrade.current_bike = BikeUpgrade.current_helmet = BikeUpgrade.current_jacket = BikeUpgrade.current_pant = 1;
        gameConfigs.ismoreGamesShowing = false; gameConfigs.LoadedNextScene = false;
        DailyChallangePage_BM.isDailyChalLevelPlaying = false; BackNavController.pageNavigationStr = "";
    }

    /// <summary>Loads a scene as the game does and lets its first frame run.</summary>
    public static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Frame();
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static float Y(string name) => GameObject.Find(name).transform.position.y;
}
