/*
 * Whether the player muted the sound (then leaving the pause keeps it silent).
 */
using UnityEngine;

public class MuteMusic : MonoBehaviour
{
	public static bool IsMute;
}
