/*
 * The menu scene's controller: opens the page a finished race asked for, the level page (then lets
 * every level button check its lock) and the upgrade page for the chosen level.
 */
using System.Collections;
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

    public void ShowLevels()
    {
        levelPage.Open();
        StartCoroutine(RaiseLevelUnlockSetup());
    }

    // One frame later, so that each LoadLevel button's Start has read its level number from its name.
    IEnumerator RaiseLevelUnlockSetup()
    {
        yield return null;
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
