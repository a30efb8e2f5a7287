/*
 * Plays the level's end sound on this object's AudioSource.
 */
using UnityEngine;

public class Audiomanger : MonoBehaviour
{
	public static Audiomanger Obj;
	public AudioClip failSound;

	void Awake()
	{
		Obj = this;
	}

	public void Levelfailsound()
	{
		GetComponent<AudioSource>().PlayOneShot(failSound);
	}
}
