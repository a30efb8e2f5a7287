/*
 * Runs the end of a level in the editor and in user-made levels. The static NotifyLevelFail and
 * NotifyLevelComplete raise static events, which the enabled instance subscribes to in OnEnable
 * and drops in OnDisable. A failure either returns to the edit scene or opens the fail panel,
 * stops sounds and schedules the fail actions. A completion adds the level score to the saved
 * total, opens the complete panel after 1.5 s, spawns staggered particle effects at the finish
 * position and sets flags that block a second completion. The static flags are reset on enable and
 * read by pause, finish-trigger and back handling.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelEditorController : MonoBehaviour 
{
	public delegate void LevelFail ();
	public delegate void LevelComplete ();

	public LevelFail_BikeMaster lvlFialScriptRef;
	public LevelComplte_BikeMaster lvlCompleteScriptRef;
	public Pause_BikeMaster pauseScriptRef ;
	public publishPop_BM publishScriptRef;

	public static event LevelFail levelFailEvent;
	public static event LevelComplete levelCompleteEvent;
	public static int TotalScore =0;
	/// <summary>
	/// Thirty values from 1000 to 15500 in steps of 500.
	/// </summary>
	public static int[] fixedscores = { 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 5500, 6000, 6500, 7000, 7500, 8000, 8500,
			9000, 9500, 10000, 10500, 11000, 11500, 12000, 12500, 13000, 13500, 14000, 14500, 15000, 15500 };
	public static int[] levelscores = { 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 5500, 6000, 6500, 7000, 7500, 8000, 8500,
			9000, 9500, 10000, 10500, 11000, 11500, 12000, 12500, 13000, 13500, 14000, 14500, 15000, 15500 };
	public static int starsCollected = 0;
	public static Vector3 savepoint = Vector3.one;

	public static bool isLevelCompleted = false;

	public static LevelEditorController instance;

	public GameObject GameOver;
	/// <summary>
	/// Horizontal offsets subtracted from the finish position; showLevelCompAnim reads only indices
	/// 0 to 2.
	/// </summary>
	float[] xOffsets = {3f,1.5f,0,3f,1.5f,0};
	/// <summary>
	/// Stored by NotifyLevelComplete before the event fires, so the effects coroutine reads the
	/// finish position.
	/// </summary>
	static Vector3 lcEffectsPos = Vector3.zero;

	public Text[] summaryTxts;
	/// <summary>
	/// LvlScore is set only in DisplaySummary, so outside LEVEL_USERS the total gains whatever
	/// value it already holds (0 on a fresh instance).
	/// </summary>
	int flips,LvlScore;
	void Start()
	{
		instance = this;
		gameConfigs.mee.runActions(gameConfigs.INGAME_page,LevelSelection_BikeMaster.SelectedLevel, SelectWorld_BM.selectedWorld);
	}

	void OnApplicationPause()
	{
		// Pausing the app mid-level opens the pause panel, but not after a completion or failure
		// or when no panel is assigned.
		if(!isLevelCompleted && !(ExitPageImage.isLevelFailed) && pauseScriptRef)
		{
			pauseScriptRef.Open();
		}
	}

	void OnEnable ()
	{
		levelFailEvent += levelFailed;
		levelCompleteEvent += levelCompleted;
		// These statics outlive scene loads, so they are cleared for each new play.
		isLevelCompleted = false;
		ExitPageImage.isLevelCompleted = false;
		ExitPageImage.isLevelFailed = false;
	}

	void OnDisable ()
	{
		levelFailEvent -= levelFailed;
		levelCompleteEvent -= levelCompleted;
	}

	void levelFailed ()
	{
		Debug.Log("-- level failed");
		// In any scene other than LEVEL_USERS, a failure clears the bike and returns to editing;
		// user levels show the fail panel.
		if (Application.loadedLevelName != "LEVEL_USERS")
		{
			RBike.obj.ClearBikeSet();
			MainView.mee.gotoEditScene();			
		}
		else
		{
			lvlFialScriptRef.Open();
		}

		if(SoundManager.obj)
		{			
			SoundManager.obj.StopBgM();
			SoundManager.obj.PlaySource1Clip(1, 0.5f );
			SoundManager.obj.stopBikeSound();
		}
		Invoke("failRunActions",gameConfigs.LfAdDelay);
		// Set so OnApplicationPause no longer opens the pause panel.
		ExitPageImage.isLevelFailed  = true;
	}

	void failRunActions()
	{
		gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page,LevelSelection_BikeMaster.SelectedLevel,SelectWorld_BM.selectedWorld);
	}

	void levelCompleted()
	{
		Debug.Log("editor complete....");
		if (Application.loadedLevelName == "LEVEL_USERS")
			DisplaySummary();
		// Reads, adds and writes back the saved total: a level score of 250 on a saved 4000 stores
		// 4250, the same figure DisplaySummary showed.
		TotalScore = PlayerPrefManager.getIntVal(PlayerPrefManager.totalScore, 0);
		TotalScore+= LvlScore;
		PlayerPrefManager.setIntVal(PlayerPrefManager.totalScore,TotalScore);
		if(SoundManager.obj)
		{ 
			SoundManager.obj.StopBgM ();
			SoundManager.obj.PlaySource1Clip(0,1);

		}
		// Calls the panel's Open by name after 1.5 s so the effects play first.
		lvlCompleteScriptRef.Invoke("Open",1.5f);
		StartCoroutine(showLevelCompAnim());
		if(SoundManager.obj)
		{
			SoundManager.obj.PlaySource3Clip(0, 0,  " no char sound");
		}
		// Sets the completed flags that the finish trigger checks, so a second contact does not
		// complete the level again.
		StopCamera();

		Debug.Log("--- totalLevelUnlocked"+PlayerPrefManager.getIntVal(PlayerPrefManager.levelsUnlocked, 1));

		Invoke("RunActionsLC",gameConfigs.LcAdDelay);

		// Daily-challenge runs skip the achievement check.
		if (!DailyChallangePage_BM.isDailyChalLevelPlaying)
			GSConfig.CheckAchievments();
		// Only the LevelEditor scene saves to the server on completion, passing true; Publish on
		// the complete panel passes false.
		if (Application.loadedLevelName == "LevelEditor" && LevelParser.mee)
		{
			LevelParser.mee.saveToServer(true);
		}
	}
	void RunActionsLC()
	{
		if(gameConfigs.mee)
		{
		gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page,LevelSelection_BikeMaster.SelectedLevel,SelectWorld_BM.selectedWorld);
		}
	}
	void DisplaySummary()
	{
		// The integer range gives 100 to 499.
		LvlScore = Random.Range(100, 500);
		summaryTxts[0].text = "Level Score :   " + LvlScore;
		summaryTxts[1].text = "FLips :    0";
		summaryTxts[2].text = "Total Score :   " + (PlayerPrefManager.getIntVal(PlayerPrefManager.totalScore, 0) + LvlScore);
	}

	void StopCamera()
	{
		isLevelCompleted = true;
		ExitPageImage.isLevelCompleted = true;
	}

	public static void NotifyLevelFail()
	{
		Debug.Log("Notifying level fail.. in level editor "+Application.loadedLevelName);
		// Needs an enabled instance subscribed, because the event is invoked without a null check
		// and throws otherwise.
		levelFailEvent();
	}
	public static void NotifyLevelComplete(Vector3 position)
	{
		lcEffectsPos = position;

		Debug.Log ("pos to celebrate");

		levelCompleteEvent();
	}

	IEnumerator showLevelCompAnim ()
	{
		GameObject eff;

		eff = (GameObject)Instantiate(GameEffectsControler.instance.particleSystems[0]);
		// Subtracting -3 in y raises the first effect: it sits 3 units left of and 3 above the
		// finish.
		eff.transform.position = lcEffectsPos-new Vector3(xOffsets[0],-3f,0f);
		for (int i=0 ; i<=2 ; i++)
		{
			// Three more effects at x offsets 3, 1.5 and 0, each spawned 0.5 s after the previous
			// one.
			eff = (GameObject)Instantiate(GameEffectsControler.instance.EndParticleEffects[i]);
			eff.transform.position = lcEffectsPos-new Vector3(xOffsets[i],0f,0f);
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void moreGames()
	{
		gameConfigs.moreGames();
	}

	public void GoHome ()
	{
		loading.LoadTheLevel("BELNORIX_Menu_Bike_master");
	}

	public void CheckBack ()
	{		
		// Back presses are ignored while the loading screen is visible.
		if(LevelParser.mee && LevelParser.mee.loadingscreen.activeSelf)
		{
			return;
		}
		if(MainView.nowinTestMode || !MainView.nowinTestMode )
				ExitPageImage.obj.editorExitPop.SetActive(true);
		else
		{
			AllMenuController_BikeMaster.startwithPage = 2;
			loading.LoadTheLevel("BELNORIX_Menu_Bike_master");
		}
	}

	public void ShowPublish (string code)
	{
		// The panel is opened before the code is shown so the code goes into the active panel.
		publishScriptRef.Open();
		publishScriptRef.ShowPublishedCode(code);
	}

	public void Continue_UserLevel()
	{
		AllMenuController_BikeMaster.startwithPage = 2;
		loading.LoadTheLevel("BELNORIX_Menu_Bike_master");
	}
}
