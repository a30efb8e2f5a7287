/*
 * Runs the exit, in-game exit, editor exit and more-games popups, and handles back presses through
 * Show and Hide. Once started, it reads the exitpopupimg entry from gameConfigs' XML, keeps its
 * link, and downloads its image into three Image components. Show closes an open more-games popup
 * first, then hands off to any BackPressedEvent subscriber, and otherwise picks an action by
 * loaded scene name, often sending CheckBack to a named controller. Hide reverses this. Most paths
 * in both methods flip the shared gameConfigs.ismoreGamesShowing flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

public class ExitPageImage : MonoBehaviour
{
    public static ExitPageImage obj;
    public Image img, img2,mgImg1,mgImg2, leditorImage;
    public GameObject exitPop, ingameExitPop, editorExitPop, moregamesPop;
    public Text Yes, No,MoreGames;
    public static string linkToTryMe = string.Empty;
    public static string linkToTryMeImageLink = string.Empty;
    public static string Linktonavigate = string.Empty;
    /// <summary>
    /// When this is set in a scene whose name contains "MENU", the next Show or Hide deactivates it
    /// and clears the field, so it is hidden once per assignment.
    /// </summary>
    public static GameObject MoreBtn;
    /// <summary>
    /// Show reads these to choose its scene branch; nothing in this class assigns them.
    /// </summary>
    public static bool isLevelCompleted, isLevelFailed;

    public delegate void BackPressed();
    /// <summary>
    /// While any handler is subscribed, Show calls it and returns before the scene-based handling,
    /// so a subscriber replaces the default back behaviour.
    /// </summary>
    public static event BackPressed BackPressedEvent;

    void Awake()
    {
        obj = this;
        exitPop.SetActive(false);
        ingameExitPop.SetActive(false);
        editorExitPop.SetActive(false);
    }
    void Start()
    {
        // A zero-delay Invoke defers init until after Start returns instead of running it inline.
        Invoke("init", 0);
    }
    public void init()
    {
        // Without gameConfigs.mee or a loaded xmlDoc nothing is read. If the XML lacks
        // exitpopupimg, the [0] index yields null and the attribute reads throw; a missing linkto
        // or img attribute throws the same way.
        if (gameConfigs.mee && gameConfigs.mee.xmlDoc != null)
        {
            XmlNode node = gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/exitpopupimg")[0];

            linkToTryMe = node.Attributes.GetNamedItem("linkto").Value;
            linkToTryMeImageLink = node.Attributes.GetNamedItem("img").Value;
            StartCoroutine(LoadImage());
            Debug.Log("Exit image loading in start....");
        }
    }
    IEnumerator LoadImage()
    {
        Debug.Log("Exit image loading....");
        WWW forImage = new WWW(linkToTryMeImageLink);
        yield return forImage;
        if (forImage != null && forImage.error == null)
        {
            // The sprite spans the whole texture with its pivot at the bottom-left, and the one
            // sprite is shared by all three images; overrideSprite shows it without replacing
            // their assigned sprites.
            Sprite spr = Sprite.Create(forImage.texture, new Rect(0, 0, forImage.texture.width, forImage.texture.height), Vector2.zero);
            img.overrideSprite = spr;
            img2.overrideSprite = spr;
            leditorImage.overrideSprite = spr;
        }

    }
    public void AfterClick()
    {
         // The URL is read again from the XML, but the length test uses the cached linkToTryMe, so
         // nothing opens until init has stored a link of three or more characters.
         if (gameConfigs.mee && gameConfigs.mee.xmlDoc != null)
        {
            XmlNode node = gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/exitpopupimg")[0];
             string url = node.Attributes.GetNamedItem("linkto").Value;
            if (url != null && linkToTryMe.Length > 2)
            {
                Debug.Log("ravo  EXITPAGE=" + url);
                Application.OpenURL(url);
            }
            else
            {               
            }
        }
        
    }
    public void moregamesTarget()
    {
        // Needs GameConfigs2015.setMoreGames to have filled the array; slot 0 holds a link only
        // when the first moregame entry has no downloadcoins.
        Application.OpenURL(GameConfigs2015.allMoregamesLinkData[0]);
    }
    void OnMouseDown()
    {

    }
    public void Show()
    {

        Debug.Log(" back show");
        Time.timeScale = 1;
        // An open more-games popup is the innermost layer, so this press only closes it and flips
        // the flag, leaving the exit popups alone.
        if (moregamesPop.activeSelf)
        {
            moregamesPop.SetActive(false);
            gameConfigs.ismoreGamesShowing = !gameConfigs.ismoreGamesShowing;

            return;
        }
        gameObject.SetActive(true);
        if (BackPressedEvent != null)
        {
            BackPressedEvent();
            return;
        }
        

        // Scene checks run in order and the first match wins. Contains is case-sensitive, so
        // "MainMenu" fails the "MENU" test and reaches the MainMenu branch.
        if (Application.loadedLevelName.Contains("InGameNew")&& !isLevelCompleted && !isLevelFailed)
        {
        }
        else if (Application.loadedLevelName.Contains("Game_") && isLevelFailed)
        {
        }
        else if (Application.loadedLevelName.Contains("MENU") && MoreBtn != null)
        {
            Debug.Log(" menu ?");
            MoreBtn.SetActive(false);
            MoreBtn = null;
        }
        else if (Application.loadedLevelName.Contains("MainMenu"))
        {
            Debug.Log("back menu");
            // Panels are checked from most specific outward: an active ConnectingPlayers, then
            // SelectMultiPlayerWorld, then Menu with its store and daily-bonus panels. Only when
            // none of these intercepts does the exit popup open.
            if (GameObject.Find("ConnectingPlayers") != null && GameObject.Find("ConnectingPlayers").activeSelf)
            {
                GameObject.Find("ConnectingPlayers").SendMessage("DisconnectAndClose");
            }
            else if (GameObject.Find("SelectMultiPlayerWorld") != null && GameObject.Find("SelectMultiPlayerWorld").activeSelf)
            {
                GameObject.Find("SelectMultiPlayerWorld").SendMessage("OpenWoldSelection");
            }
            else
                if (GameObject.Find("Menu") != null && GameObject.Find("Menu").activeSelf)
            {
                if (GameObject.Find("StorePage") != null && GameObject.Find("StorePage").activeSelf)
                {
                    GameObject.Find("Canvas_Menu").SendMessage("CheckBack");
                }
                else
                    if (GameObject.Find("DailBonus") && GameObject.Find("DailBonus").activeSelf)
                {
                    GameObject.Find("Canvas_Menu").SendMessage("CheckBack");
                    gameConfigs.ismoreGamesShowing = !gameConfigs.ismoreGamesShowing;
                }
                else
                {
                    exitPop.SetActive(true);
                    Yes.text = languageSetup.langObj.getNsetText("yes");
                    No.text = languageSetup.langObj.getNsetText("no");
                }
            }
            else
            {
                GameObject.Find("Canvas_Menu").SendMessage("CheckBack");
                gameConfigs.ismoreGamesShowing = !gameConfigs.ismoreGamesShowing;
            }
        }
        else
        {
            // Editor scenes pause with timeScale 0 before notifying their controller; the tutorial
            // editor scene only gets the pause. The reset to 1 at the top of Show and Hide resumes
            // it.
            if (Application.loadedLevelName == "LevelEditor" || Application.loadedLevelName == "LEVEL_USERS" || Application.loadedLevelName == "LevelEditor_tut_new")
            {
                Time.timeScale = 0.0f;

                if (Application.loadedLevelName == "LevelEditor")
                {
                    GameObject.Find("LEDITOR_CONTROLLER").SendMessage("CheckBack");
                }
                if (Application.loadedLevelName == "LEVEL_USERS")
                {
                    GameObject.Find("ULEVELS_CONTROLLER").SendMessage("CheckBack");
                }
            }
            gameConfigs.ismoreGamesShowing = !gameConfigs.ismoreGamesShowing;
        }
    }

    public void Hide()
    {
        Debug.Log(" back hide");
      
        // Time, this object and the more-games popup are reset before any scene-specific cleanup,
        // so this happens on every path.
        Time.timeScale = 1;
        gameObject.SetActive(false);
        moregamesPop.SetActive(false);
        if (Application.loadedLevelName.Contains("Game_"))
        {
            ingameExitPop.SetActive(false);
            Time.timeScale = 1.0f;
        }
        else if (Application.loadedLevelName.Contains("MENU") && MoreBtn != null)
        {
            MoreBtn.SetActive(false);
            MoreBtn = null;
        }
        else
        {
            if (Application.loadedLevelName.Contains("MENU"))
            {
                if (GameObject.Find("Menu") != null && GameObject.Find("Menu").activeSelf)
                {
                    if (GameObject.Find("SelectMultiPlayerWorld") != null && GameObject.Find("SelectMultiPlayerWorld").activeSelf)
                    {
                        GameObject.Find("SelectMultiPlayerWorld").SendMessage("OpenMenu");
                    }
                    if (GameObject.Find("StorePage") != null && GameObject.Find("StorePage").activeSelf)
                    {
                        GameObject.Find("Canvas_Menu").SendMessage("CheckBack");
                    }
                    else
                    {
                        exitPop.SetActive(false);
                        gameConfigs.ismoreGamesShowing = !gameConfigs.ismoreGamesShowing;
                    }
                }
                else
                {
                    GameObject.Find("Canvas_Menu").SendMessage("CheckBack");
                    gameConfigs.ismoreGamesShowing = !gameConfigs.ismoreGamesShowing;
                }
            }
            else
            {
                exitPop.SetActive(false);
                gameConfigs.ismoreGamesShowing = !gameConfigs.ismoreGamesShowing;
            }
            gameConfigs.ismoreGamesShowing = !gameConfigs.ismoreGamesShowing;
        }
    }
    public void ExitYes()
    {
        Application.Quit();
    }
    public void ExitNo()
    {
        // Closes through the normal Hide path, then flips ismoreGamesShowing once more.
        Hide();
        gameConfigs.ismoreGamesShowing = !gameConfigs.ismoreGamesShowing;
    }
    public void showMoreGames()
    {
        // Sets the flag to true outright instead of flipping it, so it is true after this call
        // whatever its earlier value.
        gameObject.SetActive(true);
        moregamesPop.SetActive(true);
        gameConfigs.ismoreGamesShowing = true;

        MoreGames.text = languageSetup.langObj.getNsetText("more");
    }

    public void FeedBack(string str = "Standard")
    {
        gameConfigs.mee.FeedBack(str);
    }
    public void Exitfromelevel()
    {
       

    }
}
