/*
 * Sends the edited level (its LevelObject objects, as JSON) to the user-levels server, which
 * answers the level's code; a published level's code is shown in the publish popup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class LevelParser : MonoBehaviour
{
	public static LevelParser mee;
	public GameObject loadingscreen;
	// The user-levels server's address.
	public string serverUrl = "http://127.0.0.1:8917/levels";

	void Awake()
	{
		mee = this;
	}

	public void saveToServer(bool fromLevelComplete)
	{
		List<string> parts = new List<string>();
		foreach (LevelObject part in Object.FindObjectsOfType<LevelObject>())
		{
			Transform t = part.transform;
			parts.Add("{\"name\":\"" + part.name + "\",\"position\":" + Xyz(t.position)
				+ ",\"rotation\":" + Xyz(t.eulerAngles) + ",\"scale\":" + Xyz(t.localScale) + "}");
		}
		StartCoroutine(Post("[" + string.Join(",", parts.ToArray()) + "]", fromLevelComplete));
	}

	static string Xyz(Vector3 v)
	{
		return string.Format(CultureInfo.InvariantCulture, "[{0},{1},{2}]", v.x, v.y, v.z);
	}

	IEnumerator Post(string json, bool fromLevelComplete)
	{
		loadingscreen.SetActive(true);
		WWW www = new WWW(serverUrl, Encoding.UTF8.GetBytes(json));
		yield return www;
		loadingscreen.SetActive(false);
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("Level not saved: " + www.error);
			yield break;
		}
		// Published by the player (not the save that every completed test ride makes).
		if (!fromLevelComplete)
		{
			LevelEditorController.instance.ShowPublish(www.text.Trim());
		}
	}
}
