/*
 * Handles clicks for several menu buttons from one script and picks the action by the GameObject's
 * name: playBtn opens level selection, Ride starts the level from the upgrade page, and Next_Bike
 * and Prev_Bike step through the bikes.
 */
using UnityEngine;

/// <summary>
/// On mouse downs.cs
/// OnMouseDowns
/// </summary>
public class OnMouseDowns : MonoBehaviour
{
    void OnMouseDown()
    {
        // Set on every click, whatever the name, before any branch runs.
        BS_Menu.directClick = true;
        if (gameObject.name == "playBtn")
        {
            Debug.Log(SelectWorld_BM.obj + ":=SelectWorld_BM.obj");
            BS_Menu.Obj.ShowLevels();
            // The click sound plays only when a SoundManager exists in the scene.
            if (SoundManager.obj)
            {
                SoundManager.obj.Buttonclicksound();
            }
        }

        // If this method is called then ride button functionalitiy is performed
        if (gameObject.name == "Ride")
        {
            UpgradePage_BikeMaster.instance.GotoLevel();
            if (SoundManager.obj)
            {
                SoundManager.obj.Buttonclicksound();
            }
        }

        if (gameObject.name == "Next_Bike")
        {
            UpgradeController_BM.obj.NextItem();
            if (SoundManager.obj)
            {
                SoundManager.obj.Buttonclicksound();
            }
        }

        if (gameObject.name == "Prev_Bike")
        {
            UpgradeController_BM.obj.PrevItem();
            if (SoundManager.obj)
            {
                SoundManager.obj.Buttonclicksound();
            }
        }
    }
}
