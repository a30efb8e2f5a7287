/*
 * Plays a Sounds clip picked by index on the attached AudioSource, either once with a stop
 * scheduled after 0.5 seconds, or looping until stopped.
 */
using UnityEngine;

public class Leveleditorsound:MonoBehaviour
{
	public AudioClip[] Sounds;
	
	void Start()
	{
	}
	
	void Checksound(int Number) 
	{
		GetComponent<AudioSource>().clip = Sounds [Number];

		// PlayOneShot starts only if nothing is already playing.
		if (!GetComponent<AudioSource>().isPlaying)
			GetComponent<AudioSource>().PlayOneShot (Sounds [Number]);
		
		GetComponent<AudioSource>().loop = false;
		
		
		Invoke ("Stopsound", 0.5f);
	}

	void Checksoundloop(int Number)
	{
		GetComponent<AudioSource>().clip = Sounds [Number];

		if (!GetComponent<AudioSource>().isPlaying)
			GetComponent<AudioSource>().Play ();
		
		GetComponent<AudioSource>().loop = true;
	}
	
	void Stopsound()
	{
		GetComponent<AudioSource>().Stop ();
	}
}
