/*
 * The upgrade page shown before a race; GotoLevel loads the race scene, from the level's beginning.
 */
using UnityEngine;

public class UpgradePage_BikeMaster : MonoBehaviour
{
    public static UpgradePage_BikeMaster instance;

    void Awake()
    {
        instance = this;
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void GotoLevel()
    {
        GameController.savepoint = Vector3.one;
        loading.LoadTheLevel("InGameNew");
    }
}
