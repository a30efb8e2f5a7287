/*
 * The daily challenge's timer; its flag says today's challenge is still open.
 */
using UnityEngine;

public class DailyChallengeTimer : MonoBehaviour
{
	public static bool DailyChallangeActive = false;
}
