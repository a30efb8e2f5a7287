/*
 * Whether the level editor is editing a level made before (the old menu clears it).
 */
using UnityEngine;

public class prevCreated : MonoBehaviour
{
    public static bool lvledit;
}
