/*
 * Keeps one settings object alive across scene loads. It seeds first-run PlayerPrefs values,
 * counts launches and manages Play Games sign-in through Prime31 callbacks. Its string-taking
 * handlers react to referrer, promo code, email, rating and popup answers, storing results in
 * PlayerPrefs or sending them to a server in WWW coroutines. OnPopupClicked turns the answer for
 * whichever popup PopupFor names into one of the static events, then resets PopupFor. setMoreGames
 * builds the more-games tables from gameConfigs' XML and must run after that XML is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class GameConfigs2015 : MonoBehaviour
{

    /// <summary>
    /// Written on a successful Play Games sign-in and deleted on sign-out or failure; if it is
    /// present at Awake, authentication starts again.
    /// </summary>
    public const string PGS_KEY = "PGSSignedIn";



    public static GameConfigs2015 mee;

    public bool GotUnlimitedLives;


    public string PushMessage;
    [HideInInspector]
    public string userId;



    public delegate void ClaimedSuccess();
    public static event ClaimedSuccess ClaimedSuccessEvent;

    public delegate void GoHome();
    public static event GoHome GoHomeEvent;

    public static event GoHome GotRematchEvent;

    public static event GoHome DeclinedRematchEvent;
    public static event GoHome DownloadFreeCashGame;
    public static event GoHome MultiPlayerWonEvent;
    public static event GoHome MultiPlayerFailEvent;

    /// <summary>
    /// Blocks overlapping referrer sends; set by myreferrer and cleared only when referrerstore
    /// finishes its request.
    /// </summary>
    bool processingRef = false;

    /// <summary>
    /// Names the popup the next OnPopupClicked answer belongs to, so it must be set before that
    /// answer arrives; it is reset to Default after each one.
    /// </summary>
    public PopupShownEvent PopupFor;

    void OnEnable()
    {

    }
    void OnDisable()
    {

    }

    public static bool isAIActivated = false;
    /// <summary>
    /// Awake sets this false when the newuser key already exists, so it stays true only on the
    /// first launch after install or a data reset.
    /// </summary>
    public static bool isNewUser = true;

    public static bool isFullMsgCame = false;


    void Start()
    {
        // Each default is written only when its key is missing, so existing progress is kept: a
        // new install starts with 10 coins, 3 keys, 1 unlocked mission and 0 distance.
        if (!PlayerPrefs.HasKey(gameConfigs.NoAdsDone))
        {
            PlayerPrefs.SetString(gameConfigs.NoAdsDone, "false");
        }
        if (!PlayerPrefs.HasKey(GameEnums.Distance))
        {
            PlayerPrefs.SetInt(GameEnums.Distance, 0);

        }
        if (!PlayerPrefs.HasKey(GameEnums.Coins))
        {
            PlayerPrefs.SetInt(GameEnums.Coins, 10);

        }
        if (!PlayerPrefs.HasKey(GameEnums.Keys))
        {
            PlayerPrefs.SetInt(GameEnums.Keys, 3);
        }
        if (!PlayerPrefs.HasKey(GameEnums.missionsUnlocked))
        {
            PlayerPrefs.SetInt(GameEnums.missionsUnlocked, 1);

        }
        PlayerPrefs.SetInt("gameOpenCount", PlayerPrefs.GetInt("gameOpenCount", 0) + 1);
        // Starts at 1 and adds one on each later Start, so the third launch stores 3.
        if (!PlayerPrefs.HasKey("fbloginandinvite"))
        {
            PlayerPrefs.SetInt("fbloginandinvite", 1);
        }
        else
       
            PlayerPrefs.SetInt("fbloginandinvite", PlayerPrefs.GetInt("fbloginandinvite", 1) + 1);
    }
    void Awake()
    {
        mee = this;
        DontDestroyOnLoad(gameObject);
        // The first run writes newuser, so every later launch reads isNewUser as false.
        if (PlayerPrefs.HasKey("newuser"))
        {
            isNewUser = false;
        }
        else
        {
            PlayerPrefs.SetString("newuser", "false");
        }

        Prime31.GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        Prime31.GPGManager.userSignedOutEvent += userSignedOutEvent;
        Prime31.GPGManager.authenticationFailedEvent += HandleauthenticationFailedEvent;

       
        if (PlayerPrefs.HasKey(PGS_KEY))
        {
            Prime31.PlayGameServices.authenticate();
        }
    }

    private void HandleauthenticationFailedEvent(string obj)
    {
        Debug.Log("Pemo Authentication failed because of : " + obj);
        // Clears the pending show-after-sign-in requests and the stored key, so the next launch
        // does not try to authenticate.
        ShowAchievementsOnSignIn = false;
        ShowLeaderBoardsOnSignIn = false;

        PlayerPrefs.DeleteKey(PGS_KEY);
    }
    public static string myrefff = string.Empty;

    public static bool ShowLeaderBoardsOnSignIn = false;
    public static bool ShowAchievementsOnSignIn = false;
    public static bool ShowSavedGamessOnSignIn = false;

    public static bool PromoCodeActivated;

    private void authenticationSucceededEvent(string param)
    {
        Debug.Log("Unity authenticationSucceededEvent1");
        PlayerPrefs.SetString(PGS_KEY, param+"sucess");
    }

    public void webviewcallback(string dataa)
    {
        // Only the exact string "false" clears both more-games controller flags; any other value
        // is ignored.
        if (dataa == "false")
        {
            BribeviaMoreGames.mee.IsExitShowing = false;
            BribeviaMoreGames.mee.IsMoreGamesShowing = false;
        }
    }
    void userSignedOutEvent()
    {
        PlayerPrefs.DeleteKey(PGS_KEY);
    }

    void finishedSharingEvent(string errorOrNull)
    {
        // if the error is null, the user shared successfully
        if (errorOrNull == string.Empty || errorOrNull == null)
        {
            PlayerPrefs.SetInt("gplussharedone", 1);
        }
    }
    public static void moreGames()
    {
        // The referrer is joined with '&', so menuAdClickLink must already carry a query string.
        Application.OpenURL(gameConfigs.menuAdClickLink + "&referrer=pastrymania");
    }

    public void OnRateClicked(string clicked)
    {
        // string.Equals is ordinal and case-sensitive, so only lowercase "yes" marks the game as
        // rated.
        if (string.Equals(clicked, "yes"))
        {
            PlayerPrefs.SetString("rated", "true");
        }
    }




    public void myreferrer(string myref)
    {
        

        if (processingRef)
        {
            return;
        }
        processingRef = true;
        // sentref holds "no" when absent, the pending referrer once a send starts, and "yes" after
        // the server accepts it. A new referrer longer than two characters is stored and sent only
        // while nothing is confirmed.
        if (PlayerPrefs.GetString("sentref", "no") != "yes" && myref.Length > 2)
        {
            print("pemo unity got referrer GC2015 =" + myref);
            myrefff = myref;
            PlayerPrefs.SetString("sentref", myref);
            StartCoroutine(referrerstore(myref));
        }
        else
        {
            // Otherwise a stored pending referrer longer than three characters is retried; e.g. an
            // empty myref with sentref "abc_x" resends "abc_x".
            if (PlayerPrefs.GetString("sentref", "no") != "yes" && PlayerPrefs.GetString("sentref").Length > 3)
            {
                print("pemo referrer GC2015 failed last time trying now..=" + PlayerPrefs.GetString("sentref"));

                StartCoroutine(referrerstore(PlayerPrefs.GetString("sentref")));

            }
        }
    }

    public void onPromoCode(string dataa)
    {
        if (dataa == "yes")
        {
            // IsPromocodeUsed makes this grant once per install: the first "yes" adds 275 to
            // totalCoins_BM, and later ones only show the already-used toast.
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("IsPromocodeUsed", string.Empty)))
            {
                PlayerPrefs.SetString("IsPromocodeUsed", "Used");
                gameConfigs.mee.jarToast("Successfully Promo Code activated..!");
                PlayerPrefs.SetInt("totalCoins_BM", PlayerPrefs.GetInt("totalCoins_BM") + 275);
                PromoCodeActivated = true;
                // The counter is refreshed only if an active totalcoins object exists in the
                // current scene, and it must carry a TextMesh.
                if (GameObject.Find("totalcoins"))
                {
                    GameObject.Find("totalcoins").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("totalCoins_BM").ToString();
                }
            }
            else
            {
                gameConfigs.mee.jarToast("Promo Code already used..!");
            }
        }
        else
        {
            gameConfigs.mee.jarToast("Promo Code Invalid..!");
        }
        // These checks run separately from the "yes" branch. They write fixed unlock values or add
        // 10000 coins, and the unlock toasts ask the player to revisit the menu.
        if (dataa == "bribevia393")
        {
            PlayerPrefs.SetInt("UnlockedL", 550);
            gameConfigs.mee.jarToast("All Level Unlocked...Go to menu and come back..");
        }
        if (dataa == "bribevia320")
        {
            PlayerPrefs.SetInt("UnlockedL", 320);
            gameConfigs.mee.jarToast("320 Level Unlocked...Go to menu and come back..");
        }
        if (dataa == "bribevia100")
        {
            PlayerPrefs.SetInt("UnlockedL", 100);
            gameConfigs.mee.jarToast("100 Level Unlocked...Go to menu and come back..");
        }
        if (dataa == "timuzdc393")
        {
            PlayerPrefs.SetInt("levelsUnlockDaillyChallenge", 20);
            gameConfigs.mee.jarToast(" Level Unlocked DC...Go to menu and come back..");
        }
        if (dataa == "timuzcoins393")
        {
            PlayerPrefs.SetInt("totalCoins_BM", PlayerPrefs.GetInt("totalCoins_BM") + 10000);
            PromoCodeActivated = true;
            if (GameObject.Find("totalcoins"))
            {
                GameObject.Find("totalcoins").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("totalCoins_BM").ToString();
            }
        }
    }
    public void OnEmail(string email)
    {
        // The exact string "no" means no address was given; anything else is sent.
        if (email != "no")
        {
            print("pemo got email and sending =" + email);

            StartCoroutine(storeEmail(email));
        }
        else
        {
            print("pemo user email not giving..");
        }
    }
    IEnumerator storeEmail(string email)
    {
        // A value containing ".xml" is cut at its first dot, e.g. "abc.xml" becomes "abc".
        if (email.Contains(".xml"))
        {
            email = email.Split('.')[0];
        }
        // The address is URL-escaped and sent with the game's XML id; a failure is only left
        // unlogged and not retried.
        WWW www = new WWW("https://emails.example/apps/bribevia_emailid.php?emailid=" + System.Uri.EscapeDataString(email) + "&gameno=" + gameConfigs.mee.gameXML_ID);
        yield return www;
        if (www.error == null)
        {
            print("pemo stored email to server..");

        }
    }
    IEnumerator referrerstore(string referrer)
    {

        string url;
        // A referrer with an underscore is split into source and type: "abc_share" gives
        // download_from=abc and d_type=share, and text after a second underscore is not sent.
        if (referrer.Contains("_"))
        {
            url = "http://downloads.example/gamedownload/download.php?download_from=" + System.Uri.EscapeDataString(referrer.Split('_')[0]) + "&download_to=" + gameConfigs.gamePackageID + "&d_type=" + System.Uri.EscapeDataString(referrer.Split('_')[1]);


        }
        else
            url = "http://downloads.example/gamedownload/download.php?download_from=" + System.Uri.EscapeDataString(referrer) + "&download_to=" + gameConfigs.gamePackageID;

        WWW www = new WWW(url);



        yield return www;
        // Cleared whether or not the request succeeded, so a later myreferrer call can send again.
        processingRef = false;
        if (www.error == null)
        {
            print("pemo stored referrer to server..");
            // Only success writes "yes"; on error the pending referrer stays stored for a retry
            // from myreferrer.
            PlayerPrefs.SetString("sentref", "yes");


        }
        else
        {
            print("pemo Error at referrer to server.." + www.error);
        }
    }
    #region call backs for ads(iAds&&admob)

    public void onMenuPageAdEvent()
    {
        Debug.Log(" on menu page event");
        // Any exception from creating or hiding the buttons is caught and discarded, so the menu
        // event returns normally.
        try
        {
            if (PlusButtonsAPIExample.mee)
            {
                Debug.LogWarning("Creating Button GPlus");
                PlusButtonsAPIExample.mee.CreatePlusButtons();
                PlusButtonsAPIExample.mee.HideButtons();
            }
        }
        catch (System.Exception)
        {

        }
    }
    public static void myQuitsfun()
    {
        // The label is "W" + theme + "L" + level, e.g. theme 2, level 7 gives "W2L7"; the level
        // events below use the same label.
        Analytics.gua.sendEventHit("myQuits", "W"+gameConfigs.currentLevelThemeNoU5 + "L"+ gameConfigs.currentLevelNumberU5);

    }
    public static void myPurchasesfun()
    {
        Analytics.gua.sendEventHit("myPurchases", "W" + gameConfigs.currentLevelThemeNoU5 + "L" + gameConfigs.currentLevelNumberU5);

    }
    public static void myLFsfun()
    {
        Analytics.gua.sendEventHit("myLFs", "W" + gameConfigs.currentLevelThemeNoU5 + "L" + gameConfigs.currentLevelNumberU5);

    }
    public static void myLCsfun()
    {
        Analytics.gua.sendEventHit("myLCs", "W" + gameConfigs.currentLevelThemeNoU5 + "L" + gameConfigs.currentLevelNumberU5);

    }
    public static void myAllUsersfun()
    {
        Analytics.gua.sendEventHit("myAllUsers", "W" + gameConfigs.currentLevelThemeNoU5 + "L" + gameConfigs.currentLevelNumberU5);
    }
    public static void myUniquefun()
    {
        // The label doubles as a PlayerPrefs key, so myUnique is sent at most once per level per
        // install.
        if (!PlayerPrefs.HasKey("W" + gameConfigs.currentLevelThemeNoU5 + "L" + gameConfigs.currentLevelNumberU5))
        {
            PlayerPrefs.SetInt("W" + gameConfigs.currentLevelThemeNoU5 + "L" + gameConfigs.currentLevelNumberU5, 1);
        Analytics.gua.sendEventHit("myUnique", "W" + gameConfigs.currentLevelThemeNoU5 + "L" + gameConfigs.currentLevelNumberU5);
        }
    }
    public static void myClicksfun(string keyyy)
    {
        Analytics.gua.sendEventHit("Clicks", keyyy);
    }
    public static void myMultifun(string keyyy)
    {
        Analytics.gua.sendEventHit("MultiPlay", keyyy);
    }
   
    public static void myUserIncrement(string keyyy)
    {
    }
    public static void myUserstoreValues(string keyyy, object valuee, bool toList, bool saveNow = true)
    {
    }
    public void onLevelCompletePageAdEvent()
    {
    }

    public void onLevelFailPageAdEvent()
    {
    }


    public void onIngamePageEvent()
    {
    }
    public void onOthersPageAdEvent()
    {
    }
    public void OnNoAdsMessageOkay(string strr)
    {
    }


    #endregion

    #region revised_for_calls
    public void OnPopupClicked(string data)
    {
        // Cases read data differently: FreeCash, Rematch and updategamenow compare with lowercase
        // "yes", Default with "Yes", and the Decline and connection cases ignore it.
        switch (PopupFor)
        {
            case PopupShownEvent.FreeCash:
                if (data == "yes")
                {
                    // The package id comes from CurrentFreeCashGame (0 when unset) and is saved
                    // under IsGameInstalling before the event fires and the store opens; the index
                    // must lie within FreeCashGames, which setMoreGames fills.
                    PlayerPrefs.SetString("IsGameInstalling", FreeCashGames[PlayerPrefs.GetInt("CurrentFreeCashGame", 0)]);
                    if (DownloadFreeCashGame != null)
                        DownloadFreeCashGame();

                    Application.OpenURL(getLinkToUrl(PlayerPrefs.GetString("IsGameInstalling")));

                }
                break;
            case PopupShownEvent.Rematch:
                if (data == "yes")
                {
                    if (GotRematchEvent != null)
                        GotRematchEvent();
                }
                else
                {
                    if (DeclinedRematchEvent != null)
                        DeclinedRematchEvent();
                }
                break;
            case PopupShownEvent.Decline:
                if (GoHomeEvent != null)
                    GoHomeEvent();
                break;
            case PopupShownEvent.OpponentQuit:
                if (MultiPlayerWonEvent != null) MultiPlayerWonEvent();
                break;
            case PopupShownEvent.OpponentConnectionLost:
                if (MultiPlayerWonEvent != null) MultiPlayerWonEvent();
                break;
            case PopupShownEvent.YouConnectionLost:
                if (MultiPlayerFailEvent != null) MultiPlayerFailEvent();
                break;
            case PopupShownEvent.updategamenow:
                if (data == "yes")
                {
                    Application.OpenURL("market://details?id=" + gameConfigs.gamePackageID);
                }
                break;
            case PopupShownEvent.Default:
                if (data == "Yes")
                {
                    GoogleIAB.purchaseProduct(gameConfigs.mee.unlockAllBikeID);
                     myClicksfun("UnlockAllB");
                }
                else
                {
                    Debug.Log(" Not now.. just hide it");
                }
                break;
            default:
                break;
        }
        // After this reset, a later answer with no new PopupFor set is handled as the Default
        // popup.
        PopupFor = PopupShownEvent.Default;
    }

    public void ResetDeclineMatchEvent()
    {

        // Assigning null inside the declaring class drops every subscriber at once.
        DeclinedRematchEvent = null;
    }

    #endregion

    #region apps_more_games_calls

    static string MoreGamesPngLocation = string.Empty;
    public static Dictionary<string, Texture2D> MoreGameImages = new Dictionary<string, Texture2D>();

    static private string[] allgamesData;
    /// <summary>
    /// Parallel arrays indexed like the moregame XML nodes; slots for entries with downloadcoins
    /// stay null.
    /// </summary>
    public static string[] allMoregamesImgData, allMoregamesLinkData;

    public static List<string> FreeCashGames = new List<string>();
    /// <summary>
    /// Parallel lists: FreeCashCoins[i] is the coin value for FreeCashGames[i].
    /// </summary>
    public static List<int> FreeCashCoins = new List<int>();

    public static string getPngUrl(string str)
    {
        // Uses the third dot-separated part of the package id: "a.b.c" gives MoreGamesPngLocation
        // + "c.jpg". An id with fewer than three parts throws IndexOutOfRangeException.
        return MoreGamesPngLocation + str.Split('.')[2] + ".jpg";
    }

    public static string getLinkToUrl(string str)
    {
        
        
        return "https://play.google.com/store/apps/details?id=" + str + "&referrer=nativeShare_bike";
    }



    public static IEnumerator loadMgImage(int index)
    {
        WWW loadpng = new WWW(allMoregamesImgData[index]);
        yield return loadpng;
        if (loadpng != null && loadpng.error == null)
        {
            Texture2D GamePic = loadpng.texture;
            // The key check avoids the exception Dictionary.Add throws when two entries share an
            // image URL or an image is loaded again.
            if (!MoreGameImages.ContainsKey(allMoregamesImgData[index]))
                MoreGameImages.Add(allMoregamesImgData[index], GamePic);
        }
    }
    private void loadSnapshotSucceededEvent(Prime31.GPGSnapshot snapshot)
    {
        Debug.Log("Pemo5 loadSnapshotSucceededEvent");
        Prime31.Utils.logObject(snapshot);
    }
    void loadSnapshotFailedEvent(string error)
    {
        Debug.Log("Pemo5 loadSnapshotFailedEvent: " + error);
    }


    void saveSnapshotSucceededEvent()
    {
        Debug.Log("Pemo5  saveSnapshotSucceededEvent");

    }


    void saveSnapshotFailedEvent(string error)
    {
        Debug.Log("Pemo5 saveSnapshotFailedEvent: " + error);

    }
    public void setMoreGames()
    {

        // FolderLocation from the first gamedata node is the prefix for every image URL getPngUrl
        // builds, so it is read before the loop.
        MoreGamesPngLocation = gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/gamedata")[0].Attributes.GetNamedItem("FolderLocation").Value;

        int arrlen = gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/moregame").Count;
        allMoregamesImgData = new string[arrlen];
        allMoregamesLinkData = new string[arrlen];

        for (int i = 0; i < arrlen; i++)
        {
            XmlNode tempMgNode = gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/moregame")[i];
            string packId = tempMgNode.Attributes.GetNamedItem("packageID").Value;
            // Entries with a non-empty downloadcoins go only to the free-cash lists; int.Parse
            // throws if the value is not a whole number.
            if (tempMgNode.Attributes.GetNamedItem("downloadcoins") != null && tempMgNode.Attributes.GetNamedItem("downloadcoins").Value != string.Empty)
            {
                FreeCashGames.Add(packId);
                FreeCashCoins.Add(int.Parse(tempMgNode.Attributes.GetNamedItem("downloadcoins").Value));

            }
            else
            {

                allMoregamesImgData[i] = getPngUrl(packId);
                allMoregamesLinkData[i] = getLinkToUrl(packId);
                // A coroutine needs a MonoBehaviour host, so the static loader is started on mee;
                // images arrive later and in any order.
                mee.StartCoroutine(loadMgImage(i));

            }
        }
    }
    #endregion
}
