/*
 * Runs the level-fail panel. Enabling it restores normal time, slides objectsType1 in from the
 * left and scales objectsType2 in with 0.2 s staggers from 0.5 s. It also picks a random caption
 * and plays the fail sound. The buttons close the panel, reload the scene, or return to the menu
 * and reset the fail count.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFail_BikeMaster : MonoBehaviour
{

	public GameObject[] objectsType1;
	public GameObject[] objectsType2;

	public Text textToShow;

	float moveValue = 100;
	string[]failText = new string[]{ "Try  again now!", "You Failed!", "Track Crash!", "Bike Busted!"};

	void OnEnable()
	{
		Time.timeScale = 1;
		foreach(GameObject obj in objectsType1)
		{
			iTween.MoveFrom(obj,iTween.Hash ("x", obj.transform.position.x - moveValue, "time", 0.5f,"delay",0f));
		}
		float delay = 0.5f;
		foreach(GameObject obj in objectsType2)
		{
			iTween.ScaleFrom(obj,iTween.Hash ("Scale", Vector3.zero, "time", 1f,"delay",delay));
			delay += 0.2f;
		}

		// The upper bound is excluded, so indices run 0 to 3.
		textToShow.text = failText[Random.Range(0,failText.Length)];

		if(Audiomanger.Obj)
		{
			Audiomanger.Obj.Levelfailsound();
		}
	}

	public void Close ()
	{
		this.gameObject.SetActive(false);
		Time.timeScale = 1;
	}

	public void Open ()
	{
		this.gameObject.SetActive(true);
	}

	public void Replay ()
	{
		Close ();
		Application.LoadLevel(Application.loadedLevel);
	}

	public void GoHome ()
	{		
		loading.LoadTheLevel("BELNORIX_Menu_Bike_master");
		GameController.totalFails = 0;
	}
}
