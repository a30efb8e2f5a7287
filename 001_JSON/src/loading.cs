/*
 * The loading screen, kept across scenes: LoadTheLevel shows it and loads the scene, and it hides
 * once any scene but a multiplayer race is loaded (that race hides it itself when the opponent is there).
 */
using UnityEngine;

public class loading : MonoBehaviour
{
	public static loading Instance;
	// The loading screen, a child of this object so that it is kept too.
	public GameObject screen;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public static void LoadTheLevel(string scene)
	{
		if (Instance)
		{
			Instance.HandleActive(true);
		}
		Application.LoadLevel(scene);
	}

	public void HandleActive(bool show)
	{
		screen.SetActive(show);
	}

	void OnLevelWasLoaded(int level)
	{
		if (!Menu_BikeMaster.IsMultiPlayer || Application.loadedLevelName != "InGameNew")
		{
			HandleActive(false);
		}
	}
}
