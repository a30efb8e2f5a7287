/*
 * The daily challenge page; its flag says a daily-challenge level is being played.
 */
using UnityEngine;

public class DailyChallangePage_BM : MonoBehaviour
{
	public static bool isDailyChalLevelPlaying = false;
}
