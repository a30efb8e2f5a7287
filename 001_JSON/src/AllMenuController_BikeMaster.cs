/*
 * Which page the menu scene opens on when it starts: 0 none, 1 the levels, 2 the user levels.
 */
using UnityEngine;

public class AllMenuController_BikeMaster : MonoBehaviour
{
    public static int startwithPage;
}
