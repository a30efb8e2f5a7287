/*
 * The world selection page; selectedWorld is the world the player is in (1-based).
 */
using UnityEngine;

public class SelectWorld_BM : MonoBehaviour
{
    public static SelectWorld_BM obj;
    public static int selectedWorld = 1;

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

    // A world button: the world's levels, with their locks checked.
    public void SelectWorld(int world)
    {
        selectedWorld = world;
        Close();
        BS_Menu.Obj.ShowLevels();
    }
}
