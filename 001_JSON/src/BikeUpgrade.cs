/*
 * Sets up the race scene. Awake shows the chosen bike and dresses the rider from the static
 * current_* choices. In multiplayer it also pauses play and shows waiting text until the opponent
 * is ready. ShowStart then counts 1, 2, 3, Go once per second and unpauses the game. Meanwhile
 * player info is sent every 0.1 s, and Update slides two map pointers to show how far each bike
 * has come between StartPosition and FinalPosition.
 */
#region Import directives

using UnityEngine;


#endregion
/// <summary>
/// Bike upgrade.cs
/// Class for updating the Bike details for Character and it's bike
/// </summary>
public class BikeUpgrade : MonoBehaviour
{
    #region Declaration

    public static BikeUpgrade Instance;

    /// <summary>
    /// One object per bike; the bike shown is entry current_bike - 1.
    /// </summary>
    public GameObject[] bikes = new GameObject[7];
    public Texture[] helmets = new Texture[10];
    public Texture[] jackets = new Texture[10];
    public Texture[] pants = new Texture[10];

    public GameObject Bike;
    public GameObject OpponentBike;
    private int opponentBikeIndex = -1;
    public static Vector3 SafePoint;
    [HideInInspector]
    public bool IsOpponentWin = false;

    public Shader OpponentBikeShader;

    public GameObject Pause;
    public GameObject MultiPlayerMap;
    public GameObject PointerSelf;
    public GameObject PointerOpponent;

    public Vector3 StartPosition;
    public Vector3 FinalPosition;
    /// <summary>
    /// The horizontal span of the track, set in ShowBike as |StartPosition.x - FinalPosition.x|.
    /// </summary>
    public float distance;
    [HideInInspector]
    public Vector3 PointerInitialPosition;
    [HideInInspector]
    public float PointerToTravel = 1000;
    /// <summary>
    /// Set in multiplayer Awake and cleared only at the last step of the countdown.
    /// </summary>
    public static bool IsGamePaused = false;
    public UnityEngine.UI.Text StartText;

    public Renderer myPic;
    public const int MAX_NO_OF_CHANCES = 3;

    #endregion





    #region Public Static Variables



    /// <summary>
    /// These choices are 1-based; ShowBike and ShowChar subtract 1 to index the arrays, so 1
    /// selects the first entry.
    /// </summary>
    public static int current_bike = 1;    // current bike number
    public static int current_jacket = 1;  // current jacket number
    public static int current_pant = 1;    // current pant number
    public static int current_helmet = 1;  // current helmet number

    #endregion

    #region Public Functions


    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        if (PointerSelf)
        {
            // Both pointers are placed relative to this position, which is captured before Update
            // first moves PointerSelf.
            PointerInitialPosition = PointerSelf.transform.localPosition;
        }
        if (Menu_BikeMaster.IsMultiPlayer)
        {
            // Player info goes out every 0.1 s, starting 1 s after Start.
            InvokeRepeating("SendPlayerInfo", 1, 0.1f);
        }
    }

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        Instance = this;

        if (Menu_BikeMaster.IsMultiPlayer)
        {
            IsGamePaused = true; 
            StartText.gameObject.SetActive(true);
            StartText.text = "CONNECTING";
            StartText.alignment = TextAnchor.MiddleLeft;
            InvokeRepeating("waitingAnim", 0, 0.2f);
            // If the opponent has already sent a message, the countdown starts at once; otherwise
            // it starts later through StartGame.
            DemoGUI.Instance.GameInstance.StartGameOnOpponentLoad();
            if (DemoGUI.Instance.GameInstance.GotMessageFromOpponent)
            {
                loading.Instance.HandleActive(false);
                InvokeRepeating("ShowStart", 0, 1);
            }

            DemoGUI.Instance.MessageGotAt = System.DateTime.Now;
        }
        // ShowBike must run first because ShowChar dresses the Bike that ShowBike sets.
        ShowBike();
        ShowChar();
    }
    #endregion
    int count = 0;
    /// <summary>
    /// Every 0.2 s the text shows one, two or three dots in turn; count wraps 0, 1, 2, 0.
    /// </summary>
    void waitingAnim()
    {
        switch (count)
        {
            case 0:
                StartText.text = "WAITING.";
                break;
            case 1:
                StartText.text = "WAITING..";
                break;
            case 2:
                StartText.text = "WAITING...";
                break;
        }
        count++;
        count %= 3;
    }
    /// <summary>
    /// Starts the countdown one second after the loading screen hides; Awake uses the same
    /// countdown with no delay when the opponent is already known.
    /// </summary>
    public void StartGame()
    {
        loading.Instance.HandleActive(false);
        InvokeRepeating("ShowStart", 1, 1);
    }
    #region Private Functions

    #region Show BikeCharacter
    /// <summary>
    /// ShowBike
    /// </summary>
    void ShowBike()
    {
        for (int i = 0; i < bikes.Length; i++)
        {
            bikes[i].SetActive(false);
        }

        if (Menu_BikeMaster.IsMultiPlayer)
        {
            // Multiplayer swaps the pause control for the progress map and shows the opponent's
            // bike.
            Pause.SetActive(false);
            MultiPlayerMap.SetActive(true);
            OpponentBike.SetActive(true);
        }

        bikes[current_bike - 1].SetActive(true);
        Bike = bikes[current_bike - 1];

        if (Menu_BikeMaster.IsMultiPlayer)
        {
            // The start is wherever the chosen bike sits in the scene, so distance is measured
            // from that bike's x.
            StartPosition = Bike.transform.position;
            distance = Mathf.Abs(StartPosition.x - FinalPosition.x);
            Debug.LogError("Distance :: " + distance);
        }
    }
    int startVal = 0;
    void ShowChar()
    {
        if (Menu_BikeMaster.IsMultiPlayer)
        {
            RBikeOpponent RBikeOpponentInstance = OpponentBike.GetComponent<RBikeOpponent>();
            // The opponent's helmet, jacket and pants textures are all taken at index current_bike
            // - 1.
            RBikeOpponentInstance.SetHelmetTexture(helmets[current_bike - 1]);
            RBikeOpponentInstance.SetCharJacketTexture(jackets[current_bike - 1]);
            RBikeOpponentInstance.SetCharPantTexture(pants[current_bike - 1]);

            CollisionTester2D[] collTesters;
            RCollisionTester[] rcollTesters;

            // The collision tester components on the opponent bike are switched off, so only the
            // local bike's testers stay active.
            collTesters = OpponentBike.GetComponentsInChildren<CollisionTester2D>();
            rcollTesters = OpponentBike.GetComponentsInChildren<RCollisionTester>();
            foreach (CollisionTester2D t in collTesters)
            {
                t.enabled = false;
            }
            foreach (RCollisionTester t in rcollTesters)
            {
                t.enabled = false;
            }
        }


        RBike RBikeInstance = Bike.GetComponent<RBike>();
        RBikeInstance.SetHelmetTexture(helmets[current_helmet - 1]);
        RBikeInstance.SetCharJacketTexture(jackets[current_jacket - 1]);
        RBikeInstance.SetCharPantTexture(pants[current_pant - 1]);

        // RBike.obj points at the visible bike, so static callers such as the bomb trigger act on
        // it.
        RBike.obj = RBikeInstance;
    }

    public void ShowStart()
    {
        // Stops the waiting dots because the countdown takes over the same text.
        CancelInvoke("waitingAnim");
        StartText.alignment = TextAnchor.MiddleCenter;
        // Each tick pops the text in from three times its size.
        iTween.ScaleFrom(StartText.gameObject, iTween.Hash("x", 3, "y", 3));
        // Each one-second tick advances startVal: 0 shows "1", 1 shows "2", 2 shows "3", 3 shows
        // "Go". At 4 the game unpauses, the text hides, the repeat stops and "MatchStarted" is
        // passed to GameConfigs2015.myMultifun.
        switch (startVal)
        {            
            case 0:
                startVal++;
                StartText.text = startVal.ToString();
                break;
            case 1: startVal++;
                StartText.text = startVal.ToString();
                break;
            case 2: startVal++;
                StartText.text = startVal.ToString();
                break;
            case 3: startVal++;
                StartText.text = "Go";
                break;
            case 4:                
                IsGamePaused = false;
                StartText.gameObject.SetActive(false);
                CancelInvoke("ShowStart");
                GameConfigs2015.myMultifun("MatchStarted");
                break;
        }
    }
    void SendPlayerInfo()
    {
        DemoGUI.Instance.GameInstance.SendOpponentPosition();
    }

    void Update()
    {
        if (!Menu_BikeMaster.IsMultiPlayer)
        {
            return;
        }
        // This is the distance covered from the start along x. Example: start x 0, finish x 500
        // and bike x 250 give 0.5, which with PointerToTravel 1000 puts the pointer 500 units
        // right of its initial position.
        float distanceTravelled = Mathf.Abs(Bike.transform.position.x - StartPosition.x);
        float selfProgress = distanceTravelled / distance;
        // Clamping keeps the pointer between its start and end even if a bike goes past the finish
        // or behind the start.
        selfProgress = Mathf.Clamp(selfProgress, 0, 1);
        
        distanceTravelled = Mathf.Abs(OpponentBike.transform.position.x - StartPosition.x);
        float opponentProgress = distanceTravelled / distance;
        opponentProgress = Mathf.Clamp(opponentProgress, 0, 1);

        Vector3 pointerPosition = PointerInitialPosition;
        pointerPosition.x += selfProgress * PointerToTravel;

        PointerSelf.transform.localPosition = pointerPosition;

        pointerPosition = PointerInitialPosition;
        pointerPosition.x += opponentProgress * PointerToTravel;

        PointerOpponent.transform.localPosition = pointerPosition;
    }

    #endregion



    #endregion
}
