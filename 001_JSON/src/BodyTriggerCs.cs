/*
 * The rider's body trigger flags: the editor's level or the race's level is completed.
 */
using UnityEngine;

public class BodyTriggerCs : MonoBehaviour
{
	public static bool EditorlevelComplete, Islevelcompleted;
}
