/*
 * Plays the level's fail or complete sound on this object's AudioSource.
 */
using UnityEngine;

public class Audiomanger : MonoBehaviour
{
	public static Audiomanger Obj;
	public AudioClip failSound;
	public AudioClip completeSound;

	void Awake()
	{
		Obj = this;
	}

	public void Levelfailsound()
	{
		GetComponent<AudioSource>().PlayOneShot(failSound);
	}

	public void Levelcompletesound()
	{
		GetComponent<AudioSource>().PlayOneShot(completeSound);
	}
}
