/*
 * The old race's finish: isfinished stops the race timer.
 */
using UnityEngine;

public class Finishblast : MonoBehaviour
{
	public static bool isfinished;
}
