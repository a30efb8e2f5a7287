/*
 * Runs the main menu panel. Opening it shows the panel and slides two groups of objects into place
 * with iTween. It later prompts for Play Games sign-in, but only on first launch. Most navigation
 * buttons close this panel before opening the next one. It also keeps the sign-in button sprite in
 * step with Play Games sign-in and sign-out events. If achievements or leaderboards were asked for
 * while signed out, they are requested again after sign-in succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class Menu_BikeMaster : MonoBehaviour
{
    public static bool isAuthenticated = false;
    public static bool IsMultiPlayer;
 
    public LevelSelection_BikeMaster lvlSelection;
    public Settings_BikeMaster settingsRef;
    public UserLevels_BM userLevelsScriptRef;
    public SelectWorld_BM selectWorldRef;
    public SelectMultiPlayerWorld selectMultiPlayerWorldRef;
    public logInPage_BM loginScriptRef;

    public GameObject menuSet;
    public GameObject[] objectsType1;
    public GameObject[] objectsType2;
    public GameObject[] objectsType3;
    public GameObject[] objectsType4;

    public Button signInBtn;
    public Sprite[] gSignSkins;
    /// <summary>
    /// Vertical offset the Open tweens start from; Start replaces 150 with a fifth of the screen
    /// height, so a 1080-pixel screen gives 216.
    /// </summary>
    float moveValue = 150;
    public static bool goingtoFail;
    public static Menu_BikeMaster instance;
    /// <summary>
    /// Set by a leaderboard or achievement request made while signed out; changeSignInSkin replays
    /// that request once and then clears both flags.
    /// </summary>
    public static bool signInFromLB;
    public static bool signInFromAch;
	void Awake()
	{
		// Set in Awake so instance is usable by other scripts before any Start runs.
		instance = this;
	}
    void Start()
    {
		signInFromLB = false;
		signInFromAch = false;

        moveValue = Screen.height * 0.2f;
        // Sets the sprite for the current state now; the two event handlers keep it current, and
        // OnDestroy removes them again.
        changeSignInSkin();
        GPGManager.userSignedOutEvent += signedOut;
        GPGManager.authenticationSucceededEvent += changeSignInSkin;
        if (!BS_Menu.isFromNextscene)
        {
            Close();
        }
    }

    void signedOut()
    {
        changeSignInSkin();
    }

    // A menu that is gone no longer answers sign-in and sign-out.
    void OnDestroy()
    {
        GPGManager.userSignedOutEvent -= signedOut;
        GPGManager.authenticationSucceededEvent -= changeSignInSkin;
    }

    /// <summary>
    /// The PlayerPrefs key is written after the first prompt, so later launches skip it.
    /// </summary>
    void checkAuthentication()
    {
        if (!PlayerPrefs.HasKey("PlayingForFirstTime"))
        {
            PlayGameServices.authenticate();
            PlayerPrefs.SetInt("PlayingForFirstTime", 1);
        }
    }

    public void GotoScene()
    {
        Application.LoadLevel("LevelEditor");
    }

    public void Close()
    {

        gameObject.SetActive(false);
        IsMultiPlayer = false;
    }
    /// <summary>
    /// Each object is stopped, then moved from moveValue above (type 1) or below (type 2) back to
    /// where it is, over 2 seconds.
    /// </summary>
    public void Open(float delay = 0)
    {
        gameObject.SetActive(true);

        foreach (GameObject g in objectsType1)
        {
            iTween.Stop(g);
            iTween.MoveFrom(g, iTween.Hash("y", g.transform.position.y + moveValue, "time", 2, "delay", delay));
        }
        foreach (GameObject g in objectsType2)
        {
            iTween.Stop(g);
            iTween.MoveFrom(g, iTween.Hash("y", g.transform.position.y - moveValue, "time", 2, "delay", delay));
        }
        menuSet.SetActive(true);
        // delay plus 2 waits out the 2-second tweens before the first-launch prompt.
        Invoke("checkAuthentication", delay + 2);

    }

    public void OpenLevelSelection()
    {
        Close();

        lvlSelection.Open();
    }
    public void OpenWorldSelection(bool isMultiPlayer)
    {
        Close();
        if (!isMultiPlayer)
        {
            selectWorldRef.Open();
        }
        else
        {
            selectMultiPlayerWorldRef.Open();
            GameConfigs2015.myMultifun("ModeOpened");
        }

    }

    /// <summary>
    /// Without a Facebook login this opens the popup; with one it goes straight to multiplayer
    /// world selection and closes the popup if it is showing.
    /// </summary>
    public void OpenLogInPop()
    {
        if (!FB.IsLoggedIn)
        {
            loginScriptRef.Open();
        }
        else
        {
            instance.OpenWorldSelection(true);
            if (loginScriptRef.gameObject.activeSelf)
            {
                loginScriptRef.Close();
            }
        }
    }

    public void OpenSettings()
    {
        Close();


        settingsRef.Open();
    }

    public bool isMenuOpen()
    {
        return gameObject.activeInHierarchy;
    }


    public void showAchivs()
    {
        GSConfig.ShowAchievements();
        if (!PlayGameServices.isSignedIn())
        {
            signInFromAch = true;
        }
    }
    public void showLBs()
    {
        GSConfig.ShowLeaderBoard();
        if (!PlayGameServices.isSignedIn())
        {
            signInFromLB = true;
        }
    }
    /// <summary>
    /// gSignSkins needs at least two sprites: index 1 for signed in, index 0 for signed out. The
    /// string parameter is ignored.
    /// </summary>
    void changeSignInSkin(string obj = "")
    {
        Debug.Log(" is playservices signed In" + PlayGameServices.isSignedIn());
        if (PlayGameServices.isSignedIn())
        {
            signInBtn.image.overrideSprite = gSignSkins[1];
        }
        else
        {
            signInBtn.image.overrideSprite = gSignSkins[0];
        }
        if (signInFromAch)
        {
            GSConfig.ShowAchievements();

        }
        if (signInFromLB)
        {
            GSConfig.ShowLeaderBoard();
        }
        signInFromAch = false;
        signInFromLB = false;


    }
    /// <summary>
    /// Sign-out swaps the sprite and deletes "PGSSignedIn" at once; after sign-in, the event
    /// updates the sprite. Pending view requests are dropped.
    /// </summary>
    public void SignInOrOut()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.signOut();
            signInBtn.image.overrideSprite = gSignSkins[0];
            PlayerPrefs.DeleteKey("PGSSignedIn");
        }
        else
        {
            PlayGameServices.authenticate();
        }
        signInFromLB = false;
        signInFromAch = false;
    }

    public void MoreGames()
    {
        gameConfigs.moreGames();
    }
    public void OpenUserLevels()
    {
        userLevelsScriptRef.Open();
        IsMultiPlayer = false;
    }
}
