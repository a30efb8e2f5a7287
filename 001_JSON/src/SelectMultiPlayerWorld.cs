/*
 * The multiplayer world selection page.
 */
using UnityEngine;

public class SelectMultiPlayerWorld : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
