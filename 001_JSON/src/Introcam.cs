/*
 * The race's intro camera: skipped, and the race started (the timer runs).
 */
using UnityEngine;

public class Introcam : MonoBehaviour
{
	public static bool isskiped, nowstart;
}
