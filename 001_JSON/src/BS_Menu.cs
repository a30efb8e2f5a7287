/*
 * The menu scene's controller: runs the menu page's actions, opens the page a finished race asked
 * for, the level page (then lets every level button check its lock) and the upgrade page for the
 * chosen level.
 */
using UnityEngine;

public class BS_Menu : MonoBehaviour
{
    public delegate void lvlSetup();
    public static event lvlSetup lvlUnlockSetupEvent;

    public static BS_Menu Obj;
    public static bool directClick, isNextLevelClicked, isFromNextscene;

    public LevelSelection_BikeMaster levelPage;
    public UpgradePage_BikeMaster upgradePage;
    public UserLevels_BM userLevelsPage;

    void Awake()
    {
        Obj = this;
    }

    void Start()
    {
        if (gameConfigs.mee)
        {
            gameConfigs.mee.runActions(gameConfigs.MENU_page);
        }
        if (AllMenuController_BikeMaster.startwithPage == 1)
        {
            ShowLevels();
        }
        else if (AllMenuController_BikeMaster.startwithPage == 2)
        {
            userLevelsPage.Open();
        }
        AllMenuController_BikeMaster.startwithPage = 0;
    }

    // The level page raises lvlUnlockSetupEvent whenever it opens.
    public void ShowLevels()
    {
        levelPage.Open();
    }

    public static void RaiseLevelUnlockSetup()
    {
        if (lvlUnlockSetupEvent != null)
        {
            lvlUnlockSetupEvent();
        }
    }

    public void GoUpgradePage(int level)
    {
        LevelSelection_BikeMaster.SelectedLevel = level;
        LevelsManager.levelToLoad = level - 1;
        upgradePage.Open();
    }
}
