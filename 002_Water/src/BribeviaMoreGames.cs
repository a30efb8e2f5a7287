/*
 * The more-games web view's state: its exit page address and whether its exit or more-games view shows.
 */
using UnityEngine;

public class BribeviaMoreGames : MonoBehaviour
{
    public static string ExitPageURL = string.Empty;
    public static BribeviaMoreGames mee;
    public bool IsExitShowing, IsMoreGamesShowing;

    void Awake()
    {
        mee = this;
    }
}
