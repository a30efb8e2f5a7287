/*
 * The settings page.
 */
using UnityEngine;

public class Settings_BikeMaster : MonoBehaviour
{
    /// <summary>
    /// Only activates the page; this class has no matching Close.
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
    }
}
