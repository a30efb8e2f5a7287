/*
 * Animates a popup panel each time it is enabled: type1 objects drop in from 1000 units above,
 * type2 objects scale up from zero, and type3 objects fade in. It also lets the panel close
 * itself, return to the menu, or record in player prefs that the player liked the game.
 */
using UnityEngine;

public class LikeUs_BM : MonoBehaviour {
	public Menu_BikeMaster menuScriptRef;
	public GameObject[] objectsType1;
	public GameObject[] objectsType2;
	public GameObject[] objectsType3;
	float moveValue=1000;

	void Start () {
	}

	void OnEnable(){
		foreach(GameObject obj in objectsType1){
			// Stopping any running tween first keeps repeated enables from stacking animations.
			iTween.Stop(obj);
			iTween.MoveFrom(obj, iTween.Hash(
				"y",obj.transform.position.y+moveValue,
				"time", 1.5f, 
				"delay", 0f
				));
		}
		float delay=0.5f;
		foreach(GameObject obj in objectsType2){
			iTween.Stop(obj);
			iTween.ScaleFrom(obj, iTween.Hash(
				"Scale",Vector3.zero,
				"time", 1f, 
				"delay", delay
				));
			// Staggers the type2 objects. The first starts at 0.5 seconds, the second at 0.7 and
			// the third at 0.9.
			delay+=0.2f;
		}
		foreach(GameObject obj in objectsType3){
			iTween.Stop(obj);
			iTween.FadeFrom(obj, iTween.Hash("a",0, "time", 1f));
		}
	}

	public void Close(){
		gameObject.SetActive (false);
	}
	public void Open(){
		gameObject.SetActive (true);
	}

	public void OpenMenu(){
		Close ();
		menuScriptRef.Open (0f);
	}

	public void LikeUs ()
	{

		// Stores 1 under the liked key.
		PlayerPrefManager.setIntVal (PlayerPrefManager.liked, 1);
	}

}
