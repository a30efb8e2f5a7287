/*
 * The upgrade page shown before a race; GotoLevel loads the race scene.
 */
using UnityEngine;

public class UpgradePage_BikeMaster : MonoBehaviour
{
    public static UpgradePage_BikeMaster instance;
    public string raceScene = "InGameNew";

    void Awake()
    {
        instance = this;
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void GotoLevel()
    {
        loading.LoadTheLevel(raceScene);
    }
}
