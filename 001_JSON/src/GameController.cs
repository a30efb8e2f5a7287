/*
 * The race scene's controller, the race's counterpart of LevelEditorController: it runs the race's
 * page actions; a completed level marks itself done and opens its complete page; a failed one
 * counts the fail and opens its fail page.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public static GameController Instance;
	public static bool isLevelCompleted = false;
	// Vector3.one means "no save point"; BikeTrigger sets it, LevelComplte_BikeMaster and a new
	// start from the upgrade page reset it.
	public static Vector3 savepoint = Vector3.one;
	public static int starsCollected = 0;
	public static int totalFails = 0;

	public string Gamestatus;
	public LevelComplte_BikeMaster levelCompletePage;
	public LevelFail_BikeMaster levelFailPage;

	void Awake()
	{
		Instance = this;
		isLevelCompleted = false;
	}

	void Start()
	{
		RunActions(gameConfigs.INGAME_page);
	}

	public static void NotifyLevelComplete(Vector3 position)
	{
		isLevelCompleted = true;
		Instance.levelCompletePage.Open();
		Instance.Invoke("RunActionsLC", gameConfigs.LcAdDelay);
	}

	public static void NotifyLevelFail()
	{
		totalFails++;
		Instance.levelFailPage.Open();
		Instance.Invoke("failRunActions", gameConfigs.LfAdDelay);
	}

	void RunActionsLC()
	{
		RunActions(gameConfigs.LEVELCOMPLETE_page);
	}

	void failRunActions()
	{
		RunActions(gameConfigs.LEVELFAIL_page);
	}

	void RunActions(string page)
	{
		if (gameConfigs.mee)
		{
			gameConfigs.mee.runActions(page, LevelSelection_BikeMaster.SelectedLevel, SelectWorld_BM.selectedWorld);
		}
	}
}
