/*
 * Builds the playable level when the scene loads. Awake reads the static
 * SelectWorld_BM.selectedWorld and levelToLoad, instantiates the matching prefab, and sets the
 * skybox, fog and ambient colour. It also activates one of the two Level_obj objects. Worlds 1 and
 * 2 index the levels and levels_w2 arrays, and worlds 3 to 5 index entries 0 to 2 of
 * MultiPlayerWorldList. Start runs after Awake, so in multiplayer it can find the
 * LevelFinishTrigger under the new level and store the horizontal distance from BikeUpgrade's
 * start position to that trigger.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour 
{

	public GameObject[]	Level_obj;

	public Material[] WorldSky;

	//world1
	public GameObject[] levels;

    //world2
    public GameObject[] levels_w2;

    //multi player
    public GameObject[] MultiPlayerLevels;
    public MultiPlayerWorlds [] MultiPlayerWorldLevels;
    public MultiPlayerPackage []MultiPlayerWorldList;
    /// <summary>
    /// Static, so it must be set before this scene loads. It is used as the index into the chosen
    /// world's level list.
    /// </summary>
    public static int levelToLoad = 9;
	private GameObject level;
	void Awake () 
	{
		print("GOT NO: a d " + RenderSettings.ambientSkyColor);
		// Both are turned off first so that only the object picked below ends up active.
		Level_obj[0].SetActive (false);
		Level_obj[1].SetActive (false);
        // Any other world value instantiates nothing and leaves level null. Start then fails in
        // multiplayer when it reads level.
        switch(SelectWorld_BM.selectedWorld)
        {
            case 1:
                print("GOT NO:" + levelToLoad);
                print("SC:a " + levels[levelToLoad]);
                level = (GameObject)Instantiate(levels[levelToLoad]);
                RenderSettings.skybox = WorldSky[0];
                RenderSettings.fog = false;
                Level_obj[0].SetActive(true);
                // A Vector4 converts to an RGBA Color here.
                RenderSettings.ambientSkyColor = new Vector4(0.735f, 0.664f, 0.535f, 1f);
                break;

            case 2:
                print("GOT NO:" + levelToLoad);
                print("SC:b " + levels_w2[levelToLoad]);
                level = (GameObject)Instantiate(levels_w2[levelToLoad ]);
                RenderSettings.skybox = WorldSky[1];
                // This case leaves fog and ambient colour as they already are in RenderSettings.
                Level_obj[1].SetActive(true);
                break;
            case 3:
                Debug.Log(levelToLoad + ":=levelToLoad");
                // Each MultiPlayerWorlds entry supplies both the prefab and its own skybox.
                level = (GameObject)Instantiate(MultiPlayerWorldList[0].Levels[levelToLoad].Level);
                RenderSettings.skybox = MultiPlayerWorldList[0].Levels[levelToLoad].SkyBox;
                Level_obj[0].SetActive(true);
                RenderSettings.fog = false;
                RenderSettings.ambientSkyColor = new Vector4(0.976f, 0.89f, 0.725f, 1f);
                break;

            case 4:
                level = (GameObject)Instantiate(MultiPlayerWorldList[1].Levels[levelToLoad].Level);
                RenderSettings.skybox = MultiPlayerWorldList[1].Levels[levelToLoad].SkyBox;
                Level_obj[0].SetActive(true);
                RenderSettings.fog = false;
                RenderSettings.ambientSkyColor = new Vector4(0.976f, 0.89f, 0.725f, 1f);
                break;
             case 5:
                level = (GameObject)Instantiate(MultiPlayerWorldList[2].Levels[levelToLoad].Level);
                RenderSettings.skybox = MultiPlayerWorldList[2].Levels[levelToLoad].SkyBox;
                Level_obj[0].SetActive(true);
                RenderSettings.fog = false;
                RenderSettings.ambientSkyColor = new Vector4(0.976f, 0.89f, 0.725f, 1f);
                break;

        }	
	}

    void Start ()
    {
        if(Menu_BikeMaster.IsMultiPlayer==true)
        {
            // Reads the finish trigger anywhere under the instantiated level, which requires Awake
            // to have created one.
            BikeUpgrade.Instance.FinalPosition =        level.GetComponentInChildren<LevelFinishTrigger>().transform.position;
            // Only x counts. For example, a start x of 10 and a finish x of -240 give a distance
            // of 250.
            BikeUpgrade.Instance.distance = Mathf.Abs(BikeUpgrade.Instance.StartPosition.x - BikeUpgrade.Instance.FinalPosition.x) ;

            Debug.Log(" multiplayer Distance is " + BikeUpgrade.Instance.distance);
        }
    }

	public static string GetThemeFrmLvl(int lvl)
	{
		// Returns an empty string for every lvl.
		return string.Empty;
	}
}
/// <summary>
/// Pairs one level prefab with the skybox to use for it.
/// </summary>
[System.Serializable]
public class MultiPlayerWorlds
{
    public GameObject Level;
    public Material SkyBox;
}
/// <summary>
/// Holds one multiplayer world's list of levels, indexed by levelToLoad.
/// </summary>
[System.Serializable]
public class MultiPlayerPackage
{
    public MultiPlayerWorlds[] Levels;
}
