/*
 * The level selection page; SelectedLevel is the level the player picked (1-based).
 */
using UnityEngine;

public class LevelSelection_BikeMaster : MonoBehaviour
{
    public static LevelSelection_BikeMaster obj;
    public static int SelectedLevel = 1;

    void Awake()
    {
        obj = this;
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
