/*
 * The race scene's controller, the race's counterpart of LevelEditorController: a completed level
 * marks itself done once and opens its complete page; a failed one counts the fail and opens its fail page.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public static GameController Instance;
	public static bool isLevelCompleted = false;
	// Vector3.one means "no save point"; BikeTrigger sets it, LevelComplte_BikeMaster resets it.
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

	public static void NotifyLevelComplete(Vector3 position)
	{
		if (isLevelCompleted)
		{
			return;
		}
		isLevelCompleted = true;
		Instance.levelCompletePage.Open();
	}

	public static void NotifyLevelFail()
	{
		totalFails++;
		Instance.levelFailPage.Open();
	}
}
