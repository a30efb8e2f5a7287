/*
 * Shows the bike the race uses on the menu, steps it forward or back (wrapping) and makes the
 * new one the bike the race uses.
 */
using UnityEngine;

public class UpgradeController_BM : MonoBehaviour
{
    public static UpgradeController_BM obj;
    public BikeUpgrade_Menu bikeMenu;

    void Awake()
    {
        obj = this;
        bikeMenu.current_bikeMenu = BikeUpgrade.current_bike;
        bikeMenu.UpdateBike();
    }

    public void NextItem()
    {
        StepBike(1);
    }

    public void PrevItem()
    {
        StepBike(-1);
    }

    // current_bikeMenu is 1-based: with 7 bikes, 7 + 1 gives 1 and 1 - 1 gives 7.
    void StepBike(int step)
    {
        int count = bikeMenu.bikes.Length;
        bikeMenu.current_bikeMenu = (bikeMenu.current_bikeMenu - 1 + step + count) % count + 1;
        bikeMenu.UpdateBike();
        BikeUpgrade.current_bike = bikeMenu.current_bikeMenu;
    }
}
