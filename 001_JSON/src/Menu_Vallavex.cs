/*
 * Slides the old menu's panels: the level selection down out of sight, the upgrade page up.
 */
using UnityEngine;

public class Menu_Vallavex : MonoBehaviour
{
    public static Menu_Vallavex mee;
    public GameObject levelSelection, upgradePage;

    void Awake()
    {
        mee = this;
    }

    public static void levelSelectionDown()
    {
        iTween.MoveTo(mee.levelSelection, iTween.Hash("y", -1.5f, "time", 0.5f));
    }

    public static void upgradePageUp()
    {
        iTween.MoveTo(mee.upgradePage, iTween.Hash("y", 0f, "time", 0.5f));
    }
}
