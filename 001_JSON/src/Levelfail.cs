/*
 * Runs the level-fail screen. When enabled, it hides the background and shows it again after 0.5
 * seconds, plays its sound, and hides the pause button. It also runs the page actions after
 * gameConfigs.LfAdDelay and registers the page in the back-navigation string. Clicks are ignored
 * until retryReady turns true after gameConfigs.LfAdDelayActive. After that, Update raycasts each
 * click from targetCamera and sends hits on colliders named Home, Levelreplay or Moregames to
 * LevelFail_BikeMaster or to the more-games call.
 */
using UnityEngine;
using UnityEngine.UI;

public class Levelfail:MonoBehaviour
{
	public GameObject Titleobj;
	
	public GameObject Home;
	
	public GameObject Replay;
	
	public GameObject Moregames;
	
	public GameObject Bg;
	public Camera targetCamera;
	
	public LevelFail_BikeMaster levelFail_BMRef;
	public GameObject pauseBtn;
	public bool retryReady;


	/// <summary>
	/// Kept as a field and overwritten by each Physics.Raycast in Update.
	/// </summary>
	RaycastHit hit = new RaycastHit ();
	void OnEnable()
	{
		Bg.SetActive (false);
		
		Invoke("adddelay", gameConfigs.LfAdDelay);
		
		Invoke("Enablebg",.5f);
		
		if (!GetComponent<AudioSource>())
			gameObject.AddComponent<AudioSource>();
		
		GetComponent<AudioSource>().Play();

		pauseBtn.SetActive(false);

		// Reset on every enable, so each showing of the screen waits out the delay again before it
		// accepts clicks.
		retryReady = false;

		Invoke ("MakeretryReadyTrue", gameConfigs.LfAdDelayActive);
		
		
		UpdatePageStatus();
		
		// Sets the shared status only when a GameController instance exists. backClose and the
		// Moregames branch read Instance without this check.
		if(GameController.Instance)
			GameController.Instance.Gamestatus = "Levelfail";
	}

	void MakeretryReadyTrue () {
		retryReady = true;
	}

	void adddelay()
	{
		gameConfigs.mee.runActions (gameConfigs.LEVELFAIL_page, LevelSelection_BikeMaster.SelectedLevel, SelectWorld_BM.selectedWorld);
	}
	
	void Enablebg()
	{
		Bg.SetActive(true);
	}

	void Update () {
	
				// Blocks all click handling until MakeretryReadyTrue has run.
				if (!retryReady)
				return;

		if (Input.GetMouseButtonDown (0)) {

			Ray ray = targetCamera.ScreenPointToRay (Input.mousePosition);

			if (Physics.Raycast (ray, out hit)) {

				// Buttons are matched by collider name, so renaming the scene objects stops them
				// from responding. Each hit also plays a 0.3-second scale-down from 1.2 times the
				// button's size.
				if(hit.collider.name == "Home") {
					Debug.Log("GO home");
					iTween.ScaleFrom (hit.transform.gameObject, iTween.Hash ("scale", hit.transform.localScale * 1.2f, "time", 0.3f));
					levelFail_BMRef.GoHome();
				}else if(hit.collider.name == "Levelreplay"){
					iTween.ScaleFrom (hit.transform.gameObject, iTween.Hash ("scale", hit.transform.localScale * 1.2f, "time", 0.3f));
					levelFail_BMRef.Replay();
				}else if(hit.collider.name == "Moregames"){
					iTween.ScaleFrom (hit.transform.gameObject, iTween.Hash ("scale", hit.transform.localScale * 1.2f, "time", 0.3f));
					gameConfigs.moreGames();
					GameController.Instance.Gamestatus="Moregames";
				}
			}

		}
	
	}
	
	/// <summary>
	/// Loads the menu scene only while the status is "Levelfail". It closes an open more-games
	/// popup and then forces the status back to "Levelfail".
	/// </summary>
	public void backClose()
	{
		if(GameController.Instance.Gamestatus=="Levelfail")
			loading.LoadTheLevel("BELNORIX_Menu_Bike_master");
		
		if(ExitPageImage.obj && ExitPageImage.obj.moregamesPop.activeSelf)
			ExitPageImage.obj.ExitNo();
		
		GameController.Instance.Gamestatus="Levelfail";
		
		
		BS_Menu.isNextLevelClicked=true;
		
	}
	
	
	/*
	 * Back Button Navigation;
	 */
	
	public void UpdatePageStatus(){
		print("-- UpdatePageStatus "+BackNavController.pageNavigationStr);
		BackNavController.backfunctionEvent += checkBack;
		// Appends "_" plus this object's name only when the string does not already contain it, so
		// re-enabling adds no duplicate entry. The test is a substring match, not a whole-entry
		// match.
		if (!BackNavController.pageNavigationStr.Contains(name)) {
			BackNavController.pageNavigationStr += "_"+name;
			BackNavController.Instance.Checklist(gameObject);
			print(" add this Name "+name);
		}
		print("-- After Updating Status "+BackNavController.pageNavigationStr);
	}
	
	void checkBack()
	{
	}
	
	/*
	 * Back Button Navigation  END;
	 */
}
