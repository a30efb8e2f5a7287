/*
 * Kept across scenes: holds the game's package name (gameConfigs.gamePackageID), the menu scene's
 * name and load settings, and downloads the menu ad's image before loading the menu scene.
 */
using System.Collections;
using UnityEngine;

public class ImageLoader : MonoBehaviour
{
    public static ImageLoader mee;
    public bool isPortraitGame;
    public string menuLevelName = "BELNORIX_Menu_Bike_master";
    public float menuLevelLoadTime = 2;
    public string gamePackageName;
    public AsyncOperation AsyncOperationObj;

    void Awake()
    {
        mee = this;
        DontDestroyOnLoad(gameObject);
        gameConfigs.gamePackageID = gamePackageName;
    }

    public void loadImageForMenuAd(string show, string imagePath)
    {
        StartCoroutine(loadMenuAdThenMenu(imagePath));
    }

    IEnumerator loadMenuAdThenMenu(string imagePath)
    {
        WWW www = new WWW(imagePath);
        yield return www;
        if (www.error != null)
        {
            Debug.Log("Menu ad image not loaded: " + www.error);
        }
        gameConfigs.LoadedNextScene = true;
        AsyncOperationObj = Application.LoadLevelAsync(menuLevelName);
    }
}
