/*
 * The pause page: the game stops while it shows.
 */
using UnityEngine;

public class Pause_BikeMaster : MonoBehaviour
{
	public void Open()
	{
		gameObject.SetActive(true);
		Time.timeScale = 0;
	}

	public void Close()
	{
		gameObject.SetActive(false);
		Time.timeScale = 1;
	}
}
