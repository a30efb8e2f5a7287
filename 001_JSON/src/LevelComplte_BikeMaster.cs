/*
 * Runs the level-complete panel. Start raises the saved unlocked-level count when the finished
 * level was the newest one unlocked. OnEnable plays staggered iTween entrance animations and, once
 * the last stagger ends, Anim2 reveals the badge objects with a random caption. Open shows the
 * panel, sets the game status, registers the page with back navigation and awards coins. The
 * buttons close the panel, reload the scene or load the menu scene, setting static flags before
 * they leave. A daily-challenge level also pays extra coins and clears its challenge flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplte_BikeMaster : MonoBehaviour
{

	public GameObject[] objectsType1;
	public GameObject[] objectsType2;
	public GameObject[] objectsType3;
	public GameObject[] objectsType4;
	public GameObject[] objectsType5;
	public GameObject[] objectsType6;
	public GameObject dailyChallangeObject;

	public Text textToShow;

	/// <summary>
	/// Offset in position units that objectsType1 slides down from and objectsType5 slides in from.
	/// </summary>
	float moveValue = 200;
	string[]BadgeNames = new string[]{ "Good Job!" , "Exciting Drive!", "You did it!"};
	int MaxLevelNo = 10;
	public Toggle canShare;

	void Start ()
	{
		// Only a win on the newest unlocked level unlocks another: levelToLoad 3 with a stored 4
		// stores 5. Level 9 gives 10, which fails the below-MaxLevelNo check, so the count stops
		// there.
		if(LevelsManager.levelToLoad+1 == PlayerPrefs.GetInt(StoreManager.LevelsData) && LevelsManager.levelToLoad+1<MaxLevelNo)
		{
			PlayerPrefs.SetInt(StoreManager.LevelsData, PlayerPrefs.GetInt(StoreManager.LevelsData) + 1);
		}
	}

	void OnEnable ()
	{
		float delay = 0.5f;
		foreach(GameObject obj in objectsType1)
		{
			iTween.MoveFrom(obj,iTween.Hash ("y", obj.transform.position.y + moveValue, "time", 0.5f,"delay",0.5f));
		}
		foreach(GameObject obj in objectsType2)
		{
			// Type2 objects start at 0.5 s and each one starts 0.2 s after the one before, so
			// three objects start at 0.5, 0.7 and 0.9 s.
			iTween.ScaleFrom(obj,iTween.Hash ("Scale", Vector3.zero, "time", 1f,"delay",delay));
			delay += 0.2f;
		}
		// Reset so type3 staggers from 0.2 s in 0.1 s steps; after the loop the value is 0.2 + 0.1
		// × count, e.g. 0.6 for four objects, and the Invoke below uses it.
		delay = 0.2f;
		foreach(GameObject obj in objectsType3)
		{
			iTween.ScaleFrom(obj,iTween.Hash ("Scale", Vector3.zero, "time", 0.3f,"delay",delay,"easeType", iTween.EaseType.easeInOutBack));
			delay += 0.1f;
		}
		foreach(GameObject obj in objectsType4)
		{
			iTween.FadeFrom(obj,iTween.Hash ("alpha", 0, "time", 0.5f,"delay",2));
		}
		foreach(GameObject obj in objectsType5)
		{
			iTween.MoveFrom(obj,iTween.Hash ("x", obj.transform.position.x - moveValue, "time", 0.5f,"delay",0));
		}
		foreach(GameObject obj in objectsType6)
		{
			// Hidden here so Anim2 can make them appear with a pop after the stagger.
			obj.SetActive(false);
		}
		// Invoked by method name, so renaming Anim2 makes this call fail silently.
		Invoke("Anim2",delay);
		GameController.savepoint = Vector3.one;

		if(DailyChallangePage_BM.isDailyChalLevelPlaying)
		{
			// objectsType2 needs at least three entries here or indexing throws.
			objectsType2[2].SetActive(false);
			dailyChallangeObject.SetActive(true);
			StoreManager.AddCoins(1000,true);
			// Cleared so the bonus and challenge object are shown only once.
			DailyChallangePage_BM.isDailyChalLevelPlaying = false;
			DailyChallengeTimer.DailyChallangeActive =false;
		}

		if(Audiomanger.Obj)
		{
			Audiomanger.Obj.Levelcompletesound();
		}
	}

	public void InviteFriends()
	{
		AdsManager.mee.InviteForLevelEditor(1);
	}

	void Anim2 ()
	{
		// The integer Random.Range excludes its upper bound, so the index is 0 to 2.
		textToShow.text = BadgeNames[Random.Range(0,BadgeNames.Length)];
		foreach(GameObject obj in objectsType6)
		{
			obj.SetActive(true);
			// Scales from ten times size down to the object's normal scale.
			iTween.ScaleFrom(obj,iTween.Hash ("Scale", Vector3.one*10f, "time", 0.2f,"delay",0,"easeType", iTween.EaseType.easeInOutBack));
		}
	}

	public void Close ()
	{
		this.gameObject.SetActive(false);
		// Restores normal time so play and later animations run after the panel closes.
		Time.timeScale = 1;
	}

	public void RetryLevelEditor()
	{
		LevelEditorController.isLevelCompleted = false;
		MainView.mee.gotoEditScene();
		Close();
	}

	public void Open ()
	{
		this.gameObject.SetActive(true);
		// The share toggle is switched on for levels divisible by five (5, 10, 15…); the canShare
		// test skips this when no toggle is assigned.
		if(LevelSelection_BikeMaster.SelectedLevel % 5 == 0 && LevelSelection_BikeMaster.SelectedLevel != 1 && canShare)
		{
			canShare.isOn = true;
		}
		if(GameController.Instance)
		{
			GameController.Instance.Gamestatus = "Levelcomplete";
		}
		UpdatePageStatus();
		StoreManager.AddCoins(2000,false);
	}

	public void Replay ()
	{
		Close ();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void GoHome ()
	{		
		if(!gameConfigs.ismoreGamesShowing)
		{		
		loading.LoadTheLevel("BELNORIX_Menu_Bike_master");
		GameController.totalFails = 0;
		BS_Menu.isNextLevelClicked = false;
		}
	}

	public void NextLevel ()
	{
		AllMenuController_BikeMaster.startwithPage = 1;
		if(canShare.isOn)
		{
			// With sharing on, the collected star count is reset before leaving.
			GameController.starsCollected = 0;
		}
		// No navigation happens while the more-games overlay is showing; only the log below still
		// runs.
		if(!gameConfigs.ismoreGamesShowing)
		{
		loading.LoadTheLevel("BELNORIX_Menu_Bike_master");
		GameController.totalFails = 0;
		BS_Menu.isNextLevelClicked = true;
		}
		Debug.Log ("next  button clicked....");
	}

	public void Shareit ()
	{
		if(gameConfigs.mee)
		{
			gameConfigs.mee.ShareNativePopup(gameConfigs.shareDynamicLink,gameConfigs.mee.gameName,gameConfigs.mee.description,string.Empty);
		}
		GameConfigs2015.myClicksfun("FBSHARE");
	}

	public void Publish()
	{
		LevelParser.mee.saveToServer(false);
		GameConfigs2015.myClicksfun ("PublishClick");
	}

	public void backClose()
	{
		// A back press after completion loads the menu scene; it also dismisses an open more-games
		// popup, then marks the status and next-level flag.
		if(GameController.Instance && GameController.Instance.Gamestatus  == "Levelcomplete")
		{
			loading.LoadTheLevel("BELNORIX_Menu_Bike_master");
		}
		if(ExitPageImage.obj && ExitPageImage.obj.moregamesPop.activeSelf)
		{
			ExitPageImage.obj.ExitNo();
		}
		if(GameController.Instance)
		{
			GameController.Instance.Gamestatus = "Levelcomplete";
		}
		BS_Menu.isNextLevelClicked = true;
	}

	public void UpdatePageStatus()
	{
		Debug.Log ("-- UpdatePageStatus "+BackNavController.pageNavigationStr);

		BackNavController.backfunctionEvent += new BackNavController.backFunction(checkBack);
		// pageNavigationStr is an underscore-joined trail of page names, and the substring check
		// keeps this page from being appended twice.
		if(!BackNavController.pageNavigationStr.Contains (this.name))
		{
			BackNavController.pageNavigationStr =BackNavController.pageNavigationStr+ "_"+this.name;
			BackNavController.Instance.Checklist(this.gameObject);
			Debug.Log (" add this Name " +this.name);
		}
		Debug.Log ("-- After Updating Status "+BackNavController.pageNavigationStr);
	}

	void checkBack()
	{
		if(gameObject.activeSelf)
		{

		}
	}

}
