/*
 * The old race's bike: crash is set when it crashed (the pause button hides).
 */
using UnityEngine;

public class Motorcycle_Controller : MonoBehaviour
{
	public static bool crash;
}
