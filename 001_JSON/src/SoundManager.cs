/*
 * The game's sounds: background music, the bike's engine, button clicks and three sources that
 * play clips from their lists after a delay.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager obj;

	public AudioSource bgm, bikeSound, source1, source2, source3;
	public AudioClip clickSound;
	public AudioClip[] source1Clips, source2Clips, source3Clips;

	void Awake()
	{
		obj = this;
	}

	public void Buttonclicksound()
	{
		source1.PlayOneShot(clickSound);
	}

	public void PlaySource1Clip(int clip, float delay)
	{
		source1.clip = source1Clips[clip];
		source1.PlayDelayed(delay);
	}

	public void PlaySource2Clip(int clip, float delay)
	{
		source2.clip = source2Clips[clip];
		source2.PlayDelayed(delay);
	}

	public void PlaySource3Clip(int clip, float delay, string label)
	{
		source3.clip = source3Clips[clip];
		source3.PlayDelayed(delay);
		Debug.Log(label);
	}

	public void StopBgM()
	{
		bgm.Stop();
	}

	public void stopBikeSound()
	{
		bikeSound.Stop();
	}
}
