/*
 * The login page, shown when a multiplayer race is asked for before signing in.
 */
using UnityEngine;

public class logInPage_BM : MonoBehaviour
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
