/*
 * The level selection page; SelectedLevel is the level the player picked (1-based). Whenever it
 * opens, every level button checks its lock.
 */
using System.Collections;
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
        StartCoroutine(CheckLocks());
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    // One frame later, so that each LoadLevel button's Start has read its level number from its name.
    IEnumerator CheckLocks()
    {
        yield return null;
        BS_Menu.RaiseLevelUnlockSetup();
    }
}
