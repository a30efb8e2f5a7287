/*
 * The checkpoint where a replayed race starts.
 */
using UnityEngine;

public class triggercheck : MonoBehaviour
{
	public static Vector3 savepos;
}
