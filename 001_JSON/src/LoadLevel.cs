/*
 * Drives one level button on the level-selection screen. Start saves a default progress value and
 * reads the level number from the object name. CheckLocks compares that number with the highest
 * unlocked level stored in PlayerPrefs and turns the child lock object to match. A click on an
 * unlocked button closes the selection and opens the upgrade page for that level. CheckLocks runs
 * whenever BS_Menu raises lvlUnlockSetupEvent, which each enabled button subscribes to.
 */
using UnityEngine;

/// <summary>
/// Load level.cs
/// It helps to load the Level for Bike master
/// </summary>
public class LoadLevel : MonoBehaviour
{
    public bool isLocked;
    public int clevel;
    public int CurrentLevelNumber = -1;
    public static LoadLevel mee;
    public static int lvlnum;
    void Awake()
    {
        mee = this;
    }

	void Start () {
        // Saving 1 here means a first run finds level 1 unlocked and every higher level locked.
        if (!PlayerPrefs.HasKey(StoreManager.LevelsData))  //if level not saved in the playerprefs
        {
            PlayerPrefs.SetInt(StoreManager.LevelsData, 1);  // for the first time our levelsdata value will be 1
        }

        // Names follow "Level_<n>", so "Level_3" splits into "Level" and "3" and gives clevel 3.
        if (this.gameObject.name.StartsWith("Level") && isLocked == false)
        {
            string[] lvlname = this.gameObject.name.Split('_');
            clevel = int.Parse(lvlname[1]);
        }
	}
	
    /// <summary>
    /// Checks level lock status and rotate the lock object appropriately
    /// </summary>
	public void CheckLocks()
    {
        if (clevel == 1)
        {
            isLocked = false;
        }

        Debug.Log("LevelData:=" + PlayerPrefs.GetInt(StoreManager.LevelsData));

        // With 4 saved, levels 1 to 4 unlock and level 5 stays locked; level 1 is always open.
        if (clevel <= PlayerPrefs.GetInt(StoreManager.LevelsData) || clevel == 1)
        {
            isLocked = false;
        }
        else
        {
            isLocked = true;
        }

        // The button needs a child named "Lock_N_Unlock"; without it the .gameObject access
        // throws.
        GameObject LockO = this.transform.FindChild("Lock_N_Unlock").gameObject;

        if (!isLocked)
        {
            // Only the newest unlocked level, reached through the next-level button, gets a
            // one-second animated turn after a one-second delay; the other unlocked levels turn at
            // once.
            if (BS_Menu.isNextLevelClicked == true && clevel != 1 && clevel == PlayerPrefs.GetInt(StoreManager.LevelsData))
            {
                iTween.RotateTo(LockO, iTween.Hash("x", 180, "time", 1, "delay", 1, "islocal", true));
            }
            else if (clevel == 1)
            {
                LockO.transform.localRotation = new Quaternion(0, 180, 0, 0);
            }
            else
            {
                iTween.RotateTo(LockO, iTween.Hash("x", 180, "time", 0, "delay", 0, "islocal", true));
            }
        }
        else
        {
            LockO.transform.localRotation = new Quaternion(0, 0, 180, 0);
        }
    }
    /// <summary>
    /// after mouse down
    /// </summary>
    void OnMouseDown()
    {
        BS_Menu.directClick = true;
    }
    /// <summary>
    /// after mouse up
    /// </summary>
    void OnMouseUp()
    {
        if (this.gameObject.name.StartsWith("Level") && isLocked == false)
        {
            // The 0.2 s delay leaves time for BS_Menu.directClick to change before AfterMouseUp
            // checks it.
            Invoke("AfterMouseUp", 0.2f);
        }
    }

    /// <summary>
    /// after mouse up
    /// </summary>
    private void AfterMouseUp()
    {
        // Goes on only if directClick is still true when the delay ends, so anything that clears
        // it in the meantime cancels the selection.
        if ( BS_Menu.directClick == true)
        {
            LevelSelection_BikeMaster.obj.Close();
            BS_Menu.Obj.GoUpgradePage(clevel);
        }
    }
    /// <summary>
    /// OnEnable
    /// </summary>
    void OnEnable()
    {
        BS_Menu.lvlUnlockSetupEvent += new BS_Menu.lvlSetup(lvlsUnlockSetupEventHandler);
    }
    /// <summary>
    /// OnDisable
    /// </summary>
    void OnDisable()
    {
        // Removing a freshly built delegate works because delegates compare equal by target and
        // method.
        BS_Menu.lvlUnlockSetupEvent -= new BS_Menu.lvlSetup(lvlsUnlockSetupEventHandler);
    }
    /// <summary>
    /// lvlsUnlockSetupEventHandler
    /// </summary>
    public void lvlsUnlockSetupEventHandler()
    {
        CheckLocks();
    }
}
