/*
 * Loads a remote XML game configuration at startup, falling back to a backup URL and then to a
 * copy bundled in Resources, and turns it into per-page ad action lists, ad timing, popup texts
 * and version data, most of it kept in static fields. Game code then calls runActions with a page
 * name; it runs that page's actions through loadActions, which shows interstitials subject to a
 * cooldown and a stored no-ads flag. Most platform work, including toasts, ad loading, sharing,
 * popups and install checks, goes through static calls on an Android Java plugin class. The object
 * survives scene loads, and a coroutine started in Awake loads the menu scene after ten seconds if
 * nothing else has loaded it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine.Advertisements;
using System.Xml;

/// <summary>
/// Kept alive across scenes; Awake stores the instance in mee, and setDynamicValuesForPopups reads
/// the parsed document through mee rather than this.
/// </summary>
public class gameConfigs : MonoBehaviour {
	
	public static gameConfigs mee;
	/// <summary>
	/// Minimum seconds between interstitials. The XML attribute adtoaddelay can replace it, and
	/// xmlparseNSetData derives requestAt and adshowenAt from it.
	/// </summary>
	public int AdmobTimer = 90;
	
	public static string imgLinkTo;
	public static string needChartBoost;
	
	/// <summary>
	/// Start warns by toast while this still equals its default text, and later hands it with
	/// gameName to the plugin through SetIDsToJar.
	/// </summary>
	public string adMobID = "admobid";
	
	/// <summary>
	/// When true, ads run even after the no-ads purchase, the menu ad image is always requested,
	/// and Unity Ads are forced onto the menu page if the XML lists none.
	/// </summary>
	public bool testingBuild = true;
	
	public string shareIconLink;
	
	//Game Informations
	public string gameName = "yourgamename";
	public string description;
	public string caption;
	public int gameXML_ID;
	
	/// <summary>
	/// Set by xmlparseNSetData when the mpad node asks for a menu ad. When it stays false, this
	/// class loads the menu scene itself.
	/// </summary>
	private bool needMenuAd=false;
    private string menuAdImgPath = string.Empty;

    /// <summary>
    /// Tried only after xmlPaths3 fails; if this fails too, the Resources copy named by
    /// xmlNameInResouse is parsed.
    /// </summary>
    public string backupLink = "yourcompanypath/allcomman.xml";
	public string xmlPaths3 = "s3bucketpath/allcomman.xml";
	
	private bool needAdRotation=false;
	
	/// <summary>
	/// Gates both the first-install ping in Start and everything in runActions after the level
	/// numbers are stored.
	/// </summary>
	public static bool ForMobile =true;
	
	/// <summary>
	/// Set by loadmenusomedelay so that the forced ten-second load in loadNextSceneForceFully is
	/// skipped.
	/// </summary>
	public static bool LoadedNextScene =false;
	
	//PagesList
	public static List<string> MENUfs = new List<string>();
	/// <summary>
	/// These lists, together with MENUfs above, hold action names appended by checkpages. They are
	/// never cleared, so a digit that appears twice adds the action twice, and it then runs twice.
	/// </summary>
	public static List<string> INGAMEfs = new List<string>();
	public static List<string> LEVELCOMPLETEfs = new List<string>();
	public static List<string> LEVELFAILfs = new List<string>();
	public static List<string> OTHERSfs = new List<string>();
	
	/// <summary>
	/// runActions compares its argument against these names, so callers must pass these exact
	/// values.
	/// </summary>
	public static string MENU_page="menupage";
	public static string INGAME_page="ingamepage";
	public static string LEVELCOMPLETE_page="levelcompletpage";
	public static string LEVELFAIL_page="levelfailpage";
	public static string OTHER_page="otherspage";
	
	/// <summary>
	/// Action names stored in the page lists; loadActions acts only on ACTION_Admob and
	/// ACTION_Chart.
	/// </summary>
	public static string ACTION_Promo="Actionpromo";	
	public static string myReferrer = string.Empty;
	public static string ACTION_Admob="Actionadmob";
	public static string ACTION_Chart="Actionchartboost";
	
	public static string menuAdClickLink=string.Empty;
	private string myversionCode= "1.0";
	

	void Awake(){
        DontDestroyOnLoad(gameObject);
        // The exit-page object is kept across scene loads along with this one.
        DontDestroyOnLoad(this.newExitObjectU5);
        mee = this;
		// Safety net: if the config never triggers the menu load, the menu is loaded anyway after
		// ten seconds.
		StartCoroutine(loadNextSceneForceFully(10f));
	}

    public static bool needAdRotationVungle=false;

	public static string NoAdsDone = "noadsdata";
	public static bool ismoreGamesShowing=false;
	public static bool IsFBLoggedIn=false;
	/// <summary>
	/// Static, so the first AdMob request happens once per app run. While it is still true, each
	/// menu visit also runs the update-version check.
	/// </summary>
	private static bool firstTimeAdmob=true;
	public static int currentLevelNumberU5=0;
	public static int currentLevelThemeNoU5=0;
	
	/// <summary>
	/// Time of the last shown interstitial. With the default AdmobTimer of 90, -90 makes Time.time
	/// &gt; 0 pass, so the first ad may show at once.
	/// </summary>
	private float adshowenAt = -90;
	/// <summary>
	/// Seconds after a shown AdMob ad before nextRequest loads the next one; recomputed as
	/// AdmobTimer - 15 once the XML is parsed.
	/// </summary>
	private int requestAt=75;

    public GameObject newExitObjectU5;
	
	IEnumerator Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Runs the install ping on the first launch only. The key is written before the request,
		// so a failed ping is never retried.
		if (ForMobile && !PlayerPrefs.HasKey("firsttimeinstall")) {
			PlayerPrefs.SetString("firsttimeinstall","true");
			StartCoroutine(installstore());
		}
		
		if (gameName== "yourgamename") {
			Debug.LogWarning("Nullll error gamename not mentioned...");
			jarToast("Check: Game name Not mentioned..");
		}
		
		if (testingBuild) {
			jarToast("Check: Its Only For Testing, Not a Release Build, All Ads are ON");
		}
		
		if (adMobID=="admobid") {
			Debug.LogWarning("Nullll Error...Admob ID..?");
			jarToast("Check: Admob ID not Mentioned.");
		}

        // The installed version name is compared with playStoreVersion from the XML in runActions.
        myversionCode = new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic<string>("getVersionName");
        WWW www = new WWW(xmlPaths3);
		yield return www;
		if (www.error == null) {
			xmlparseNSetData(www.text);
		} else {
			Debug .Log("Unity XMl S3 ERROR111: "+www.error);
			// The backup coroutine runs until its first yield and then returns, so Start goes on
			// to load textAsset before forlocalXML can need it.
			StartCoroutine (loadBackupUrl());
			Analytics.gua.sendEventHit ("gamexml","s3error");
		}

        new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("SetIDsToJar",adMobID,gameName);
		// Kept for forlocalXML, the last fallback after both downloads fail.
		textAsset = (TextAsset) Resources.Load(xmlNameInResouse);
		if(textAsset==null){
			jarToast("Check: Not Found "+xmlNameInResouse+" XML in Resource");
		}

        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            //Initializations
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        else
        {
            Debug.Log("Platform not supported UnityAds");
        }
    }
	
	IEnumerator loadBackupUrl(){
		WWW www = new WWW(backupLink);
		yield return www;
		if (www.error == null) {
			print ("Orin xml is loading from backup path");
			xmlparseNSetData(www.text);
		} else {
			Debug .Log("Unity XMl Backup ERROR22: "+www.error);
			Analytics.gua.sendEventHit("gamexml","backupsiteerror");
			forlocalXML();
		}
	}
	
	/// <summary>
	/// Rotation slot: 1 sends the next ACTION_Admob to showAbMobAdFinal5, and 2 prefers Unity Ads.
	/// Each ad path resets it.
	/// </summary>
	private int nextRotAdIs = 1;
	/// <summary>
	/// Shows an AdMob interstitial only if the cooldown has passed and no-ads is not bought
	/// (testingBuild overrides the purchase). The plugin's reply counts as loaded when longer than
	/// two characters. On success it schedules the next load: with AdmobTimer 90 and requestAt 75,
	/// an ad at t=100 blocks others until t&gt;190, and the reload comes at t=175, or t=250 in
	/// rotation mode. If nothing is loaded, a Unity Ads "normal" placement is shown instead.
	/// </summary>
	void showAbMobAdFinal5(){
		if (Time.time> adshowenAt+AdmobTimer){
			if (PlayerPrefs.GetString (NoAdsDone) != "true" || testingBuild) {
                string isAdLoaded = new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic<string>("SHOWADMOB");
				if (isAdLoaded.Length > 2) {
					firstTimeImpression = true;
					nextRotAdIs = 2;
					adshowenAt = Time.time;
					print ("orin ready showing admob in GameConfigs");
					
					if (needAdRotation) {
						Invoke ("nextRequest", requestAt * 2);
					} else {
						Invoke ("nextRequest", requestAt);
					}
					Analytics.gua.sendEventHit ("ADS2", "admob", "done");
				} else {
					Analytics.gua.sendEventHit ("ADS2", "admob", "notready");
					Advertisement.Show ("normal");
					nextRotAdIs = 1;
				}
			} else {
				print ("orin NoAdmobtoDisplay reson=__Noads=" + PlayerPrefs.GetString (NoAdsDone));
			}
		} else {
			print ("orin NoAdmobtoDisplay reson=__Noads=" + PlayerPrefs.GetString (NoAdsDone));
		}
	}

	/// <summary>
	/// Called by name through Invoke, so renaming it silently stops ad reloading.
	/// </summary>
	void nextRequest(){
		new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("LOADADMOB");
		print ("orin requesteddd admob...");
	}

	/// <summary>
	/// Makes the first AdMob load request of the run, on Android only and only for players without
	/// no-ads. Later loads come from nextRequest.
	/// </summary>
	public void loadAdmobForMenu(){
		if (firstTimeAdmob && PlayerPrefs.GetString (NoAdsDone) != "true") {
			if(Application.platform== RuntimePlatform.Android ){
                new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("LOADADMOB");
			}
			print ("orin frist ad requesteddd admob...");
			firstTimeAdmob=false;
		}
	}

	private bool firstTimeImpression=false;
    /// <summary>
    /// Field used as the loop counter by both loadActions and checkpages.
    /// </summary>
    private int k;
    public GameObject updatePopup;
	private string actionn = string.Empty;

	// Version names compare part by part, in any locale, so 1.10 is newer than 1.9 and 1.2.3 reads;
	// a name with no dot counts as that number .0.
	static Version VersionOf(string name){
		return new Version(name.Contains(".") ? name : name + ".0");
	}

	/// <summary>
	/// Stores the level and theme numbers even when ForMobile is false, then dispatches on the page
	/// name. Each branch runs that page's action list, sends an analytics hit and a SendMessage to
	/// this object; unknown names do nothing more.
	/// </summary>
	public void runActions(string actionn,int levelNumber=0,int themNumber=0){
		currentLevelNumberU5=levelNumber;
		currentLevelThemeNoU5=themNumber;
		if (!ForMobile) {
			return;
		}
		print ("orin Running ADActions"+actionn+" firsttimeAd"+firstTimeAdmob+" myscene="+Application.loadedLevelName);
		if(actionn==MENU_page){
			loadActions(MENUfs);
			Analytics.gua.sendEventHit("pagesn","Menu");
			if(firstTimeAdmob){

                // playStoreVersion stays "0.1" until the XML is parsed, so no popup appears before
                // then. With store "1.2" and installed "1.1", the popup shows.
                print("Orin versions " + VersionOf(playStoreVersion) + ">" + VersionOf(myversionCode));
				if(VersionOf(playStoreVersion)>VersionOf(myversionCode)){
                    print("Orin Update version Now..");
                    // An assigned updatePopup object is preferred; otherwise a native popup is
                    // shown with its event type set on GameConfigs2015.
                    if(updatePopup){
                        this.updatePopup.SetActive(true);
                    }else{
                        GameConfigs2015.mee.PopupFor = PopupShownEvent.updategamenow;
                        this.showCustomPopup("New version is availble in Play store, Please Update Now..!", "Update", "Later","Update to Latest Game Play.");
                    }
				}
			}

            // The install referrer is fetched on every menu visit and passed to a myreferrer
            // receiver on this object.
            string Referrer = new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic<string>("getReferrernow");
            gameObject.SendMessage("myreferrer",Referrer);
            
			gameObject.SendMessage("onMenuPageAdEvent");
		}else if(actionn==INGAME_page){
			// The in-game page is where the first AdMob load is requested, so a later page has an
			// ad ready.
			loadAdmobForMenu();
			loadActions(INGAMEfs);
			print ("orin in Inmgame_________________");
			Analytics.gua.sendEventHit("pagesn","INGame");
			gameObject.SendMessage("onIngamePageEvent");
			
			GameConfigs2015.myUniquefun();
			GameConfigs2015.myAllUsersfun();
			
		}else if(actionn==LEVELCOMPLETE_page){
			loadActions(LEVELCOMPLETEfs);
			print ("orin in LEVELCOMPLETE_page_____________________");
			Analytics.gua.sendEventHit("pagesn","LComplete");
			gameObject.SendMessage("onLevelCompletePageAdEvent");
			
			PlusButtonsAPIExample.mee.ShoweButtons ();
			
			GameConfigs2015.myLCsfun();
			
		}else if(actionn==LEVELFAIL_page){
			loadActions(LEVELFAILfs);
			print ("orin in LEVELFAIL_page__________________");
			Analytics.gua.sendEventHit("pagesn","LFail");
			gameObject.SendMessage("onLevelCompletePageAdEvent");
			
			PlusButtonsAPIExample.mee.ShoweButtons ();
			
			GameConfigs2015.myLFsfun();
			
		}else if(actionn==OTHER_page){
			loadActions(OTHERSfs);
			print ("orin in OTHERS_page__________________");
			gameObject.SendMessage("onOthersPageAdEvent");
		}
	}
	
	/// <summary>
	/// Runs each action name in order. In rotation mode, slot 2 shows Unity Ads if ready, else the
	/// AdMob path, but only after the same cooldown and no-ads check. ACTION_Chart shows Unity Ads
	/// whenever one is ready, with no cooldown.
	/// </summary>
	private void loadActions(List<string> allActions){
		print ("Orin LoadActions Count = "+allActions.Count);
		for(k=0;k<allActions.Count;k++){
			actionn = allActions[k];
			print("Orin unity Run Action****************"+actionn);
			if(actionn==ACTION_Admob){
				if(!needAdRotation){
					print ("Orin no Rotation Ads");
					showAbMobAdFinal5();
				}else{
					print("Orin in Rotation Mode="+nextRotAdIs);
					if(nextRotAdIs==1){
						showAbMobAdFinal5();
					}else if(nextRotAdIs==2){
						
						if(Time.time> adshowenAt+AdmobTimer && PlayerPrefs.GetString (NoAdsDone) != "true" ){
							nextRotAdIs=1;
							if(Advertisement.IsReady()){
								Advertisement.Show("normal");
							}else{
								showAbMobAdFinal5();
							}
							// The cooldown restarts whenever the slot-2 branch is entered, even if
							// the AdMob fallback showed nothing.
							adshowenAt=Time.time;
						}
					}
				}
				
			}else if(actionn==ACTION_Chart){
				if (PlayerPrefs.GetString(NoAdsDone)!="true" ) {
					if(Advertisement.IsReady()){
						Advertisement.Show("normal");
						Analytics.gua.sendEventHit("ADS2","Unity","done");
					}else{
						Analytics.gua.sendEventHit("ADS2","Unity","notready");
					}
				} else {
					print("orin no chartboost reson=Noads"+ PlayerPrefs.GetString (NoAdsDone));
				}
			}
		}
	}
	
	/// <summary>
	/// Reads a key string from the XML character by character. For example, "13a" adds the action
	/// to the menu and level-complete lists and turns on rotation. Characters other than 1–5, a and
	/// v are ignored.
	/// </summary>
	private void checkpages(string keyys,string actionn){
		for (k=0;k<keyys.Length;k++) {
			if(keyys[k]=='1'){
				MENUfs. Add(actionn);
			}else if(keyys[k]=='2'){
				INGAMEfs. Add(actionn);
			}else if(keyys[k]=='3'){
				LEVELCOMPLETEfs.Add(actionn);
			}else if(keyys[k]=='4'){
				LEVELFAILfs. Add(actionn);
			}else if(keyys[k]=='5'){
				OTHERSfs. Add(actionn);
			}else if(keyys[k]=='a'){
				needAdRotation=true;
			}else if (keyys[k]=='v'){
				needAdRotationVungle=true;
			}
		}
	}
	
	public GameObject AsyncLoaderObj;
	/// <summary>
	/// Unity calls this after each scene load. It hides the loading overlay, and the plus buttons
	/// on any scene not named "Menu".
	/// </summary>
	void OnLevelWasLoaded(int level) {
		if (AsyncLoaderObj) {
			AsyncLoaderObj.SendMessage ("hideme",SendMessageOptions.DontRequireReceiver);
		}
		if (Application.loadedLevelName !="Menu") {
			if(PlusButtonsAPIExample.mee){
				PlusButtonsAPIExample.mee.HideButtons ();
			}
		}
	}
	
	public void showAsyncLoader() {
		if (AsyncLoaderObj) {
			AsyncLoaderObj.SendMessage ("showme",SendMessageOptions.DontRequireReceiver);
		}
	}

    /// <summary>
    /// Shows the exit more-games page only once the first listed image has been downloaded into
    /// MoreGameImages. The sprite's pivot is its bottom-left corner.
    /// </summary>
    public static void moreGames()
    {
        Debug.Log("moregames...");
        if (GameConfigs2015.MoreGameImages.ContainsKey(GameConfigs2015.allMoregamesImgData[0]))
        {
            Texture2D tex = GameConfigs2015.MoreGameImages[GameConfigs2015.allMoregamesImgData[0]];
            Sprite myCrSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
            ExitPageImage.obj.mgImg1.overrideSprite = myCrSprite;

            ExitPageImage.obj.showMoreGames();
        }
    }

    #region loadfromlocalXML
    /// <summary>
    /// Parses the bundled XML only if it was found and has more than two characters.
    /// </summary>
    void forlocalXML(){
		if (textAsset != null && textAsset.text.Length  >2) {
			xmlparseNSetData(textAsset.text);
		}
	}
	#endregion
	
	private TextAsset textAsset;
	public string xmlNameInResouse="allcommon"; //should be Default name Of XML
	#region xmlGetData
	public XmlDocument xmlDoc ;
	/// <summary>
	/// Expects a gameconfigs root holding mpad, gamedata, discountpopup, rate and share nodes; mg1
	/// and mg2 are optional. A missing required node or attribute throws and ends the parse at that
	/// point.
	/// </summary>
	private void xmlparseNSetData(string wwwtext){


        xmlDoc = new XmlDocument();
		xmlDoc.LoadXml (wwwtext);
		
		XmlNode menuad = xmlDoc.SelectNodes ("gameconfigs/mpad")[0];
        
		if (menuad.Attributes.GetNamedItem ("need").Value=="true" || testingBuild) {
            
            // Portrait games take img1 and landscape games take img2; the click link is shared.
            if (ImageLoader.mee.isPortraitGame)
            {
                menuAdImgPath = menuad.Attributes.GetNamedItem("img1").Value;
            }
            else
            {
                menuAdImgPath = menuad.Attributes.GetNamedItem("img2").Value;
            }
			needMenuAd=true;

			menuAdClickLink = menuad.Attributes.GetNamedItem ("linkto").Value;
			print ("menu link to "+menuAdClickLink);
		}
       
        XmlNode gamedata = xmlDoc.SelectNodes ("gameconfigs/gamedata") [0]; 
		// The st attribute is split on '_' into at least three parts: [0] goes to the menu ad
		// loader, [1] holds page keys for Unity Ads and [2] holds page keys for AdMob, so
		// "x_13_2a" is an example.
		string[] allShows = gamedata.Attributes.GetNamedItem ("st").Value.Split ('_');

		// Derived once from the old timer here, then again below after adtoaddelay may have
		// changed it.
		requestAt = AdmobTimer-15;
		adshowenAt = -AdmobTimer;
		
		// AdmobTimer showing
		try {
			if(gamedata.Attributes.GetNamedItem ("adtoaddelay")!=null){
			    string admobLocal =gamedata.Attributes.GetNamedItem ("adtoaddelay").Value;
				if(admobLocal!=null && admobLocal.Length > 0){
					AdmobTimer = int.Parse(admobLocal);
				}
			}
		}catch(Exception){
			Debug.Log("OrinU5 error no adtoaddelay found in xml..");
		}
		// AdmobTimer 60 gives requestAt 45 and adshowenAt -60, so the first ad is allowed at once.
		// AdmobTimer 10 gives requestAt 1 and adshowenAt -1, so the first ad waits until Time.time
		// > 9.
		if (AdmobTimer < 15) {
			requestAt=1;
			adshowenAt=-1;
		} else {
			requestAt = AdmobTimer - 15;
			adshowenAt = -AdmobTimer;
		}
		
		// Grouped as (needMenuAd && part present) || testingBuild.
		if (needMenuAd && allShows [0] != null || testingBuild) {
			ImageLoader.mee.loadImageForMenuAd(allShows [0], menuAdImgPath);
		}
		// A value of "0" places Unity Ads on no page; test builds then fall back to the menu page.
		if (allShows [1] != null  && allShows[1]!="0") {
			checkpages (allShows[1],ACTION_Chart);
		} else if(testingBuild){
			checkpages ("1",ACTION_Chart);
		}
		if (allShows [2] != null) {
			checkpages (allShows[2],ACTION_Admob);
		}
		
		print ("Orin Adsetup_200 (23 July 2015),ONE time only");

		// Defaults are written so that later string comparisons on these keys read "false" rather
		// than empty.
		if(!PlayerPrefs.HasKey(NoAdsDone)){
			PlayerPrefs.SetString(NoAdsDone,"false");
		}
		if (!PlayerPrefs.HasKey("rated")) {
			PlayerPrefs.SetString("rated", "false");
		}
		// Without a menu ad, the menu scene is loaded after ImageLoader's delay, which also sets
		// LoadedNextScene.
		if (!needMenuAd) {
            Invoke("loadmenusomedelay",ImageLoader.mee.menuLevelLoadTime);
        }

        // gameversion, lcaddelay and lfaddelay are required. lfaddelayactive is optional and keeps
        // its default when absent or empty.
        playStoreVersion = gamedata.Attributes.GetNamedItem("gameversion").Value;
        LcAdDelay  = float.Parse(gamedata.Attributes.GetNamedItem("lcaddelay").Value);
        LfAdDelay = float.Parse(gamedata.Attributes.GetNamedItem("lfaddelay").Value);
        if (gamedata.Attributes.GetNamedItem("lfaddelayactive") != null && gamedata.Attributes.GetNamedItem("lfaddelayactive").Value != string.Empty)
        {
            LfAdDelayActive = float.Parse(gamedata.Attributes.GetNamedItem("lfaddelayactive").Value);
        }
        // ExitPageImage is initialised only after the timing values above are set.
        ExitPageImage.obj.init();

        shareDynamicLink = gamedata.Attributes.GetNamedItem("urlFB").Value;

        GameConfigs2015.mee.setMoreGames();

        // Reads through mee.xmlDoc, so it depends on Awake having run and on xmlDoc being assigned
        // above.
        setDynamicValuesForPopups();

        #region DynamicLCWinner
        if (gamedata.Attributes.GetNamedItem("fetchCount") != null && gamedata.Attributes.GetNamedItem("fetchCount").Value != string.Empty)
        {
            countToFetchTopLevels = int.Parse(gamedata.Attributes.GetNamedItem("fetchCount").Value);
        }
        #endregion

        #region dynamicDownloadText
        if (gamedata.Attributes.GetNamedItem("downloadgametext") != null && gamedata.Attributes.GetNamedItem("downloadgametext").Value != string.Empty)
        {
            DownloadGameText = gamedata.Attributes.GetNamedItem("downloadgametext").Value;
        }
        #endregion

        #region dynamicTurtorial

        if (gamedata.Attributes.GetNamedItem("videotut") != null && gamedata.Attributes.GetNamedItem("videotut").Value != string.Empty)
        {
            TutorialVideo = gamedata.Attributes.GetNamedItem("videotut").Value;
        }
        #endregion

        if (gamedata.Attributes.GetNamedItem("isMulti") != null && gamedata.Attributes.GetNamedItem("isMulti").Value != string.Empty)
        {
            if (gamedata.Attributes.GetNamedItem("isMulti").Value == "true")
            {
                isMultiPlayerFunRequire = true;
            }
            else
            {
                isMultiPlayerFunRequire = false;
            }
        }

        // The exit URL comes from mg1 for portrait games and mg2 for landscape games. It is passed
        // to the web view plugin with "justloaddontshow" so the page preloads without appearing.
        if (xmlDoc.SelectNodes("gameconfigs/mg1") != null && xmlDoc.SelectNodes("gameconfigs/mg2") != null && xmlDoc.SelectNodes("gameconfigs/mg1")[0] != null && xmlDoc.SelectNodes("gameconfigs/mg1")[0].Attributes.GetNamedItem("exitlinkto") != null)
        {
            if (ImageLoader.mee.isPortraitGame)
            {
                BribeviaMoreGames.ExitPageURL = xmlDoc.SelectNodes("gameconfigs/mg1")[0].Attributes.GetNamedItem("exitlinkto").Value;
            }
            else
            {
                BribeviaMoreGames.ExitPageURL = xmlDoc.SelectNodes("gameconfigs/mg2")[0].Attributes.GetNamedItem("exitlinkto").Value;
            }
            new AndroidJavaClass("com.bribevia.moregames.webViewClass").CallStatic("showWebView", BribeviaMoreGames.ExitPageURL, ImageLoader.mee.gamePackageName, "justloaddontshow");
        }
	}

    public static string shareDynamicLink = "http://share.example/bikemaster3d/fb/";

    /// <summary>
    /// Each value replaces its default only when the attribute exists and is longer than one
    /// character. So coins="50" applies but coins="5" is ignored. A level list like "1_7_13"
    /// becomes [1, 7, 13], replacing the default list, while a single digit such as "5" is ignored.
    /// </summary>
    private void setDynamicValuesForPopups()
    {
        XmlNode adata = mee.xmlDoc.SelectNodes("gameconfigs/discountpopup")[0];
        if (adata.Attributes.GetNamedItem("DiscountText") != null && adata.Attributes.GetNamedItem("DiscountText").Value.Length > 1)
        {
            DiscountText = adata.Attributes.GetNamedItem("DiscountText").Value;
        }
        if (adata.Attributes.GetNamedItem("DiscountID") != null && adata.Attributes.GetNamedItem("DiscountID").Value.Length > 1)
        {
            DiscountID = adata.Attributes.GetNamedItem("DiscountID").Value;
        }
        if (adata.Attributes.GetNamedItem("coins") != null && adata.Attributes.GetNamedItem("coins").Value.Length > 1)
        {
            DiscountCoins = int.Parse(adata.Attributes.GetNamedItem("coins").Value);
        }

        adata = mee.xmlDoc.SelectNodes("gameconfigs/rate")[0];
        if (adata.Attributes.GetNamedItem("ratingPopupInThisLevels") != null && adata.Attributes.GetNamedItem("ratingPopupInThisLevels").Value.Length > 1)
        {
            string[] levels = adata.Attributes.GetNamedItem("ratingPopupInThisLevels").Value.Split('_');
            ratingPopupInThisLevels = new List<int>();
            for (int i = 0; i < levels.Length; i++)
            {
                ratingPopupInThisLevels.Add(int.Parse(levels[i]));
            }
            Debug.Log("rate values added..");
        }
        if (adata.Attributes.GetNamedItem("rateText") != null && adata.Attributes.GetNamedItem("rateText").Value.Length > 1)
        {
            rateText = adata.Attributes.GetNamedItem("rateText").Value;
        }
        if (adata.Attributes.GetNamedItem("ratecoins") != null && adata.Attributes.GetNamedItem("ratecoins").Value.Length > 1)
        {
            RateCoins = int.Parse(adata.Attributes.GetNamedItem("ratecoins").Value);
        }
        if (adata.Attributes.GetNamedItem("rateTittle") != null && adata.Attributes.GetNamedItem("rateTittle").Value.Length > 1)
        {
            rateTittle = adata.Attributes.GetNamedItem("rateTittle").Value;
        }

        adata = mee.xmlDoc.SelectNodes("gameconfigs/share")[0];
        if (adata.Attributes.GetNamedItem("sharePopupInThisLevels") != null && adata.Attributes.GetNamedItem("sharePopupInThisLevels").Value.Length > 1)
        {
            string[] levels = adata.Attributes.GetNamedItem("sharePopupInThisLevels").Value.Split('_');
            sharePopupInThisLevels = new List<int>();
            for (int i = 0; i < levels.Length; i++)
            {
                sharePopupInThisLevels.Add(int.Parse(levels[i]));
            }
        }
        if (adata.Attributes.GetNamedItem("shareText") != null && adata.Attributes.GetNamedItem("shareText").Value.Length > 1)
        {
            shareText = adata.Attributes.GetNamedItem("shareText").Value;
        }
	}

    /// <summary>
    /// Called by name through Invoke from xmlparseNSetData.
    /// </summary>
    void loadmenusomedelay()
    {
        LoadedNextScene = true;
        ImageLoader.mee.AsyncOperationObj = Application.LoadLevelAsync (ImageLoader.mee.menuLevelName);
    }

    /// <summary>
    /// If the config path has not loaded the menu by the end of the wait, the menu is loaded here.
    /// Nothing stops both paths from loading it if the timing overlaps.
    /// </summary>
    IEnumerator loadNextSceneForceFully(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        if (!LoadedNextScene) {
            print ("-- Loading next scene forcefully");
            ImageLoader.mee.AsyncOperationObj = Application.LoadLevelAsync(ImageLoader.mee.menuLevelName);
        }
    }
	#endregion
	
	#region UpdateforShareandRate
	public static float LcAdDelay=1.3f;
	public static float LfAdDelay=0.9f;
	public static float LfAdDelayActive=0.9f;	
	public static string playStoreVersion="0.1";
	
	void forRateCheck(){
	}
	#endregion
	
	#region clickAnalytics
	
	/// <summary>
	/// Sends the click report without waiting. The destination and type are URL-escaped; the result
	/// is only printed.
	/// </summary>
	public void clickstorePHP(string to,string typee){
		StartCoroutine(clickstore(to,typee));
	}

	IEnumerator clickstore(string to,string typee){
		WWW www = new WWW("http://stats.example/gamedownload/click.php?click_from="+gamePackageID+"&click_to="+Uri.EscapeDataString(to)+"&click_type="+Uri.EscapeDataString(typee));
		yield return www;
		
		if (www.error == null) {
			print("orin stored click to server.."+to+" "+typee);
		}else{
			print("Error at click to server.."+www.error);
		}
	}
	
	public static string gamePackageID = string.Empty;
	IEnumerator installstore(){
		WWW www = new WWW("http://stats.example/gamedownload/installcount.php?gamesid="+gamePackageID);
		yield return www;
		
		if (www.error == null) {
			print("orin stored install to server..");
		}else{
			print("Error at install to server.."+www.error);
		}
	}
	#endregion
	

    public static string TutorialVideo="http://tutorial.example/createvideo.html";
    /// <summary>
    /// Calls forRateCheck every frame; its body is currently empty.
    /// </summary>
    void Update()
    {
        forRateCheck();
    }

    public static int countToFetchTopLevels = 950;

    public static bool isMultiPlayerFunRequire = true;


    #region SocialClick
    public void shareWhatsapp(string msg)
    {
        // Each share helper passes its message to a plugin method of the same name through
        // jarclass.
        jarclass("shareWhatsapp", msg);
    }
    public void shareTwitter(string msg)
    {
        jarclass("shareTwitter", msg);
    }
    public void shareFBMessenger(string msg)
    {
        jarclass("shareFBMessenger", msg);
    }
    public void sendGmailFeebBack(string subject, string text)
    {
        new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("sendGmail",subject,text);
    }
    #endregion

    public void ShareNativePopup(string GameUrl,string GameName,string Description,string levelName) {
        Debug.Log("GameUrl>>>>>>>>>>>>>>>>>>>>>>>"+GameUrl);
        // The using block disposes the Java class handle after the call. Name and description are
        // joined with a newline into one share text.
        using (var pluginClass = new AndroidJavaClass("com.bribevia.moregames.webViewClass"))
        {
            pluginClass.CallStatic("nativeshare",GameUrl,GameName+"\n"+Description);
        }
    }

    public void jarToast(string msgg) {
        jarclass("showUnityMsg", msgg);
    }
    /// <summary>
    /// Creates a new Java class handle on every call and logs the method and message.
    /// </summary>
    public void jarclass(string method, string msgg)
    {
        new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic(method, msgg);
        Debug.Log("JarClass Method=" + method + " LogMsg=" + msgg);
    }

    public void usePromoCode(string message, string codee)
    {
        new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("showPromoCode", message, codee);
    }

    /// <summary>
    /// Keeps only the text before the first '&amp;', so "com.a.b&amp;ref=x" checks "com.a.b". The
    /// plugin reports through the string "true".
    /// </summary>
    public static bool isGameInstalled(string gamePackageID) {
		gamePackageID = gamePackageID.Split (new char[]{'&'})[0];
        string installed = new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic<string>("isInstalled",gamePackageID);
        if (installed == "true") {
			Debug.Log("Checking Is Game Installed "+gamePackageID+":: true");
			return true;
		}
		Debug.Log("Checking Is Game Installed "+gamePackageID+":: false");
		return false;
	}

    public string rateText = "Would you like to give us Five Star rating..?";
    public string rateTittle = "Rate Us!";
    public int RateCoins = 1000;
    /// <summary>
    /// Defaults used until setDynamicValuesForPopups replaces them from the rate and share nodes.
    /// </summary>
    public List<int> ratingPopupInThisLevels = new List<int> { 1, 7, 13, 27, 39, 45, 63 };
    public List<int> sharePopupInThisLevels = new List<int> { 10, 18, 33, 49 };
    public string shareText = "Please Share To become populor in User Levels..";

    /// <summary>
    /// An empty title selects the plugin's three-argument SHOWPOPUP; otherwise the title is passed
    /// as a fourth argument.
    /// </summary>
    public void showCustomPopup(string message, string yesbuttonname, string caclebutonname,string titlee=""){
		print ("UnlockAllBikes");
        if (titlee == string.Empty)
        {
            new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("SHOWPOPUP", message, yesbuttonname, caclebutonname);
        }
        else {
            new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("SHOWPOPUP", message, yesbuttonname, caclebutonname,titlee);
        }
	}

    public string unlockAllBikeText = "Unlock All Bikes now..!";
    public string unlockAllBikeID = "com.calvivia.unlockallbikes";

    public string DiscountText = "50% Offer Price, Buy Now..!";
    public string DiscountID = "com.calvivia.discountprice";
    public int DiscountCoins = 1000;

    /// <summary>
    /// frompage is appended to the subject with no separator. The body carries the two stored
    /// level-unlock counters and the stored user ID.
    /// </summary>
    public void FeedBack(string frompage="Standard") {
		sendGmailFeebBack ("Bike Racing Feedback"+frompage+" UID="
						   + PlayerPrefs.GetString("userID",string.Empty),
						    "\n\n\nLevels Unlocked="+PlayerPrefs.GetInt ("levelsUnlocked_WA")+"_"
						   +PlayerPrefs.GetInt ("levelsUnlocked_WB")
							+" UID="+PlayerPrefs.GetString("userID",string.Empty)+",\n.");
		
	}

	/// <summary>
	/// format takes JPG or PNG below. Note that the plugin receives saveImageToGallery before
	/// format, unlike this method's parameter order.
	/// </summary>
	public static void StartShareIntent(string caption, string message, string subject, string media, string filters, int format, bool saveImageToGallery = false) {
        new AndroidJavaClass("com.example.passmsg.MainActivity").CallStatic("StartShareIntentMedia", caption, message,subject, media, filters,saveImageToGallery,format);
    }

    public static void StartShareIntent (string caption, string message, Texture2D texture, string packageNamePattern = "")
    {
            StartShareIntentWithSubject(caption, message, string.Empty, texture, packageNamePattern);
    }

    /// <summary>
    /// The texture is sent as a Base64 PNG string, and packageNamePattern goes through as the
    /// filters argument.
    /// </summary>
    public static void StartShareIntentWithSubject (string caption, string message, string subject, Texture2D texture, string packageNamePattern = "")
    {
        byte[] textureBytes = texture.EncodeToPNG();
        string textureAsBase64 = System.Convert.ToBase64String(textureBytes);
        StartShareIntent (caption, message, subject, textureAsBase64, packageNamePattern,gameConfigs.PNG);
    }

    public static string DownloadGameText="Download & get *** coins free";

    /// <summary>
    /// Waiting for the end of the frame lets ReadPixels copy the finished frame. The texture can be
    /// destroyed right after sharing because its bytes were already encoded to a string.
    /// </summary>
    IEnumerator PostScreenshot(){
		// wait for graphics to render
		yield return new WaitForEndOfFrame();

		// create a texture to pass to encoding
		int width  = Screen.width;
		int height = Screen.height;
		Texture2D texture = new Texture2D( width, height, TextureFormat.RGB24, false );
		texture.ReadPixels( new Rect(0,0,width,height), 0,0 );
		texture.Apply();

        StartShareIntent("Hello Share Intent", "This is my text to share", texture, string.Empty);
        // destroy the texture
        Destroy(texture);
    }

    public void ShareScreehshotFullScreen()
    {
        StartCoroutine(PostScreenshot());
    }

    public static int JPG = 0;
    public static int PNG = 1;

    /// <summary>
    /// Unlike PostScreenshot, this does not destroy the texture; the caller keeps ownership of it.
    /// </summary>
    public void PostScreenshotAlreadyImg(Texture2D tex)
    {
        StartShareIntent("Hello Share Intent", "This is my text to share", tex, string.Empty);
    }

}
