/*
 * The page of the levels that players made in the level editor.
 */
using UnityEngine;

public class UserLevels_BM : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }
}
