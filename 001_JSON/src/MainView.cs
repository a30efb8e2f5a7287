/*
 * The level editor's view: editing or test riding the level (nowinTestMode).
 */
using UnityEngine;

public class MainView : MonoBehaviour
{
	public static MainView mee;
	public static bool nowinTestMode;
	public GameObject editUI, testUI;

	void Awake()
	{
		mee = this;
	}

	// From the test ride back to editing.
	public void gotoEditScene()
	{
		nowinTestMode = false;
		testUI.SetActive(false);
		editUI.SetActive(true);
		Time.timeScale = 1;
	}
}
