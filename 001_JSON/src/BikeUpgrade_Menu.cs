/*
 * Shows the bike and rider outfit chosen in the menu. One bike object is activated from
 * current_bikeMenu, and its rider gets the helmet, jacket and pants textures at the current_*Menu
 * indexes. UpdateBike repeats both steps after those fields change, and Awake also calls it.
 */
#region Import directives

using UnityEngine;

#endregion
/// <summary>
/// Bike upgrade_ menu.cs
/// Class for changing the bikes
/// </summary>
public class BikeUpgrade_Menu : MonoBehaviour
{

    #region Declaration
    public static BikeUpgrade_Menu Instance;
    public GameObject[] bikes = new GameObject[7];
    public Texture[] helmets = new Texture[10];
    public Texture[] jackets = new Texture[10];
    public Texture[] pants = new Texture[10];

    private GameObject Bike;
    /// <summary>
    /// All four choices are 1-based; 1 selects the first array entry.
    /// </summary>
    public int current_bikeMenu = 1; // current bike number
    public int current_jacketMenu = 1; // current jacket number
    public int current_pantMenu = 1; // current pant number
    public int current_helmetMenu = 1;// current helmet number
    #endregion

    #region Main Functions

    #region Show CHaracter
    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        // Instance is set in Start, after Awake has already drawn the bike once.
        Instance = this;
    }

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        UpdateBike();
    }

    /// <summary>
    /// UpdateBike
    /// </summary>
    public void UpdateBike()
    {
        ShowBike();
        ShowChar();
    }

    #endregion




    #region Show Bike Functionality
    /// <summary>
    /// Show bike functionalities
    /// </summary>
    void ShowBike()
    {
        for(int i = 0; i < bikes.Length; i++)
        {
            // Example: current_bikeMenu 3 activates bikes[2] and hides the rest; if no index
            // matches, Bike keeps its previous value.
            if(i == current_bikeMenu - 1)
            {
                bikes[i].SetActive(true);
                Bike = bikes[i];
            }
            else
            {
                bikes[i].SetActive(false);
            }
        }
    }
    #endregion
    #region Show Bike Character Functionality

    /// <summary>
    /// Show CHAR functionalities
    /// </summary>
    void ShowChar()
    {
        // Relies on ShowBike having just set Bike.
        RBike_Upgrade RBikeInstance = Bike.GetComponent<RBike_Upgrade>();
        RBikeInstance.SetHelmetTexture(helmets[current_helmetMenu - 1]);
        RBikeInstance.SetCharJacketTexture(jackets[current_jacketMenu - 1]);
        RBikeInstance.SetCharPantTexture(pants[current_pantMenu - 1]);        
    }
    #endregion

    #endregion
}
