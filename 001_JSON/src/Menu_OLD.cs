/*
 * Drives a menu of thirteen level buttons and a shop of five item kinds with nine items each, all
 * through GUITexture screen-rect hit tests on each mouse press. Start resets shared static flags
 * and finds the Cost, Earnedcash and Buy objects. It then seeds missing PlayerPrefs keys and dims
 * locked buttons. Each kind keeps its unlock state in PlayerPrefs as a nine-character string,
 * where character i belongs to item i+1. Clicking an item previews it; an unlocked item becomes
 * the applied choice, while a locked one shows its price. Pressing Buy then spends cash and sets
 * that character to '1'.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_OLD : MonoBehaviour {

    /// <summary>
    /// All of these numbers are 1-based and are reset to 1 in Start; other scripts read them
    /// through the statics.
    /// </summary>
    public static int bikenumber, helmetcount, jerseycount, packcount, paintcount, Levelnumber; // Orginal numbers selected
    public static int countbike, counthelmet, countjersey, countpack, countpaint;              // Use Selected
    public static int skyboxnumber;
    public static int lvldistance;
    /// <summary>
    /// Price tables are indexed by item number 1 to 9, so index 0 is never read by clickcontrol;
    /// for example Bike3 shows bikecost[3] = 25000. trousercost prices the Paint buttons and
    /// jacketcost the Jacket buttons.
    /// </summary>
    int[] helmetcost = {0, 500, 200, 400, 600, 1000, 1200, 1500, 2200, 2800};
    int[] trousercost = {0, 500, 300, 500, 800, 1200, 1500, 1800, 3000, 4000};
    int[] jacketcost = {0, 500, 300, 500, 800, 1200, 1500, 1800, 3000, 4000};
    int[] bikecost = {0, 500, 15000, 25000, 40000, 50000, 100000, 120000, 180000, 200000};
    int[] packcost = {0, 1000, 15600, 26000, 41600, 53000, 104000, 124000, 186000, 208000};
    string Upgradename;
    bool islevels, isbike, ishelmet, ispack, isjersey, ispaint, inupgrade, ispurchased, isfreecoins, isbuycoins;
    int levelcount;
    int camview;
    /// <summary>
    /// Number of the locked item whose price is showing; Checkstatus sets it back to 0 after a
    /// purchase.
    /// </summary>
    int checkstatusnumber;
    public static bool Isdialymode, islevelcomplete;
    public static bool Iscreatenew;
    public static bool InCrateLvl, InDownloadLvl;
    /// <summary>
    /// Last price parsed from Cost.text; it is kept when the text reads "NO CASH".
    /// </summary>
    int costupgrade;
    GUIText Cost, Earnedcash;
    GUITexture Buy;

    void Start()
    {
        // Statics shared with other scripts are reset so the menu starts in the same state each
        // time the scene loads.
        MainView.nowinTestMode = false;
        prevCreated.lvledit = false;
        BodyTriggerCs.EditorlevelComplete = false;
        BodyTriggerCs.Islevelcompleted = false;
        InCrateLvl = false;
        InDownloadLvl = false;
        Isdialymode = false;
        skyboxnumber = -1;
        lvldistance = 0;
        Iscreatenew = false;
        GetComponent<AudioSource>().Play();
        Levelnumber = 1;
        levelcount = 0;

        bikenumber = 1;
        helmetcount = 1;
        jerseycount = 1;
        packcount = 1;
        paintcount = 1;

        countbike = 1;
        counthelmet = 1;
        countjersey = 1;
        countpack = 1;
        countpaint = 1;
        camview = 1;
        Cost = GameObject.Find("Cost").GetComponent<GUIText>();
        Earnedcash = GameObject.Find("Earnedcash").GetComponent<GUIText>();
        // Font size follows screen width: a 1920-pixel-wide screen gives 64.
        Earnedcash.fontSize = Screen.width / 30;
        Cost.fontSize = Screen.width / 30;
        Cost.text = "";
        Earnedcash.text = PlayerPrefs.GetInt(gameEnum.Earnedcash).ToString();
        Buy = GameObject.Find("Buy").GetComponent<GUITexture>();
        Buy.texture = Resources.Load("Available") as Texture2D;
        // Checkgameenums must run before Checklocks, because Checklocks indexes characters 0 to 8
        // of each unlock string, and PlayerPrefs.GetString gives "" for a missing key.
        Checkgameenums();
        Checklocks();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Mouse position and GetScreenRect are both in screen pixels, so they compare
            // directly.
            clickcontrol(Input.mousePosition);
        }
    }
    /// <summary>
    /// Every button named Level1 to Level13, Bike1 to Bike9, Helmet1 to Helmet9, Jacket1 to
    /// Jacket9, Pack1 to Pack9, Paint1 to Paint9, plus Buy, must exist. Each Find result is used
    /// without a null check. All matching buttons are handled in one click, not just the first.
    /// </summary>
    void clickcontrol(Vector2 pos)
    {

        for (int i = 1; i < 14; i++) // To find the level number that need to play
        {

            if (GameObject.Find("Level" + i).GetComponent<GUITexture>().GetScreenRect().Contains(pos))
            {
                print("this is level btn" + i);
            
                // Swaps the level list for the upgrade page and remembers the level, then slides
                // Buy, Cost and Bikedetails in; these GUITexture y values are viewport fractions,
                // with Bikedetails starting 0.75 s later.
                Menu_Vallavex.levelSelectionDown();
                Menu_Vallavex.upgradePageUp();
                Levelnumber = i;
                iTween.MoveTo(GameObject.Find("Buy"), iTween.Hash("y", 0.4, "time", 0.5f, "delay", 0f, "easeType", "easeInExpo"));
                iTween.MoveTo(GameObject.Find("Cost"), iTween.Hash("y", 0.46, "time", 0.5f, "delay", 0f, "easeType", "easeInExpo"));
                iTween.MoveTo(GameObject.Find("Bikedetails"), iTween.Hash("y", 0.65, "time", 0.5f, "delay", 0.75f, "easeType", "easeInExpo"));
                
            }
            
        }

        // i runs 0 to 8: button suffix i+1 and unlock-string index i.
        for (int i = 0; i < 9; i++)
        { // For Selecting stuff in upgrades

            if (GameObject.Find("Bike" + (i + 1)).GetComponent<GUITexture>().GetScreenRect().Contains(pos))
            { // For Bikes
                Upgradename = "Bike";
                ispurchased = false;
                string getStr = PlayerPrefs.GetString(gameEnum.Bikesunlocked);
                // With the default string "100000000", Bike1 reads '1' and Bike2 to Bike9 read
                // '0'.
                char unlockFlag = getStr[i];
                bikenumber = i + 1;
                biketexturechange.isbikeclicked = true;
                GameObject.Find("Bikedetails").GetComponent<GUITexture>().texture = Resources.Load("Bikes/Bike" + (i + 1) + "details") as Texture2D;
                // A HelixHealing particle is spawned at Bikeparticlepos and destroyed after 2
                // seconds.
                GameObject Bikeparticle = Instantiate(Resources.Load("HelixHealing") as GameObject, GameObject.Find("Bikeparticlepos").transform.position, GameObject.Find("Bikeparticlepos").transform.rotation) as GameObject;
                Destroy(Bikeparticle, 2f);
                // BikeBody drops in 0.5 s; the second tween starts after 0.75 s, so it runs once
                // the drop has finished and springs the bike back up.
                iTween.MoveTo(GameObject.Find("BikeBody"), iTween.Hash("y", -1.16, "time", 0.5f, "delay", 0f, "easeType", "easeInExpo"));
                iTween.MoveTo(GameObject.Find("BikeBody"), iTween.Hash("y", 0.0636, "time", 0.5f, "delay", 0.75f, "easeType", "easeOutElastic"));
                // Only '1' counts as owned. An owned item becomes the applied choice and Buy shows
                // "Available". Otherwise its number and price are kept for the Buy button.
                if (unlockFlag == '1')
                {
                    countbike = i + 1;
                    Cost.text = "";
                    Buy.texture = Resources.Load("Available") as Texture2D;
                }
                else
                {
                    checkstatusnumber = i + 1;
                    Cost.text = bikecost[i + 1].ToString();
                    Buy.texture = Resources.Load("Buy") as Texture2D;
                }
            }


            if (GameObject.Find("Helmet" + (i + 1)).GetComponent<GUITexture>().GetScreenRect().Contains(pos))
            { // For Helmet
                // Here helmetcount is set before Viewhelmettexture runs; for jerseys and paint,
                // the count is also set before the view call.
                helmetcount = i + 1;
                GameObject.Find("Helmetobj").GetComponent<Helmetchange>().Viewhelmettexture();
                Upgradename = "Helmet";
                ispurchased = false;
                print("times" + (i + 1));
                string getStr = PlayerPrefs.GetString(gameEnum.Helmetsunlocked);
                char unlockFlag = getStr[i];

                if (unlockFlag == '1')
                {
                    counthelmet = i + 1;
                    Cost.text = "";
                    Buy.texture = Resources.Load("Available") as Texture2D;
                }
                else
                {
                    checkstatusnumber = i + 1;
                    Cost.text = helmetcost[i + 1].ToString();
                    Buy.texture = Resources.Load("Buy") as Texture2D;
                }
            }

            if (GameObject.Find("Jacket" + (i + 1)).GetComponent<GUITexture>().GetScreenRect().Contains(pos))
            { // For jersey
                Upgradename = "Jersey";
                ispurchased = false;
                string getStr = PlayerPrefs.GetString(gameEnum.Jerseyunlocked);
                char unlockFlag = getStr[i];
                jerseycount = i + 1;
                GameObject.Find("Helmetobj").GetComponent<Helmetchange>().Viewjersytexture();
                if (unlockFlag == '1')
                {
                    countjersey = i + 1;
                    Cost.text = "";
                    Buy.texture = Resources.Load("Available") as Texture2D;
                }
                else
                {
                    checkstatusnumber = i + 1;
                    Cost.text = jacketcost[i + 1].ToString();
                    Buy.texture = Resources.Load("Buy") as Texture2D;
                }
            }


            if (GameObject.Find("Pack" + (i + 1)).GetComponent<GUITexture>().GetScreenRect().Contains(pos))
            { // For Packs
                print(PlayerPrefs.GetString(gameEnum.Packsunlocked));
                Upgradename = "Pack";
                ispurchased = false;
                string getStr = PlayerPrefs.GetString(gameEnum.Packsunlocked);
                char unlockFlag = getStr[i];
                packcount = i + 1;
                // A pack also previews the bike with the same number, and an owned pack also makes
                // that bike the applied one.
                bikenumber = packcount;
                biketexturechange.isbikeclicked = true;
                GameObject.Find("Helmetobj").GetComponent<Helmetchange>().Viewpacktexture();
                GameObject Bikeparticle = Instantiate(Resources.Load("HelixHealing") as GameObject, GameObject.Find("Bikeparticlepos").transform.position, GameObject.Find("Bikeparticlepos").transform.rotation) as GameObject;
                Destroy(Bikeparticle, 2f);
                iTween.MoveTo(GameObject.Find("BikeBody"), iTween.Hash("y", -1.16, "time", 0.5f, "delay", 0f, "easeType", "easeInExpo"));
                iTween.MoveTo(GameObject.Find("BikeBody"), iTween.Hash("y", 0.0636, "time", 0.5f, "delay", 0.75f, "easeType", "easeOutElastic"));
                if (unlockFlag == '1')
                {
                    countpack = i + 1;
                    countbike = countpack;
                    Cost.text = "";
                    Buy.texture = Resources.Load("Available") as Texture2D;
                }
                else
                {
                    checkstatusnumber = i + 1;
                    Cost.text = packcost[i + 1].ToString();
                    Buy.texture = Resources.Load("Buy") as Texture2D;
                }
            }


            if (GameObject.Find("Paint" + (i + 1)).GetComponent<GUITexture>().GetScreenRect().Contains(pos))
            { //For Trouser
                Upgradename = "Trouser";
                ispurchased = false;
                string getStr = PlayerPrefs.GetString(gameEnum.Trouserunlocked);
                char unlockFlag = getStr[i];
                paintcount = i + 1;
                GameObject.Find("Helmetobj").GetComponent<Helmetchange>().Viewpainttexture();
                if (unlockFlag == '1')
                {
                    countpaint = i + 1;
                    Cost.text = "";
                    Buy.texture = Resources.Load("Available") as Texture2D;
                }
                else
                {
                    checkstatusnumber = i + 1;
                    Cost.text = trousercost[i + 1].ToString();
                    Buy.texture = Resources.Load("Buy") as Texture2D;
                }
            }


            // This test sits inside the nine-item loop, so it can run up to nine times per click.
            // A locked item above number 1 must be pending, nothing must have been bought in this
            // click, and Buy's texture must be named "BUY". Item 1 never passes checkstatusnumber
            // > 1.
            if (GameObject.Find("Buy").GetComponent<GUITexture>().GetScreenRect().Contains(pos) && checkstatusnumber > 1 && !ispurchased && GameObject.Find("Buy").GetComponent<GUITexture>().texture.name == "BUY")
            { // to buy neccesary stuff
                // After a failed attempt, Cost.text is "NO CASH", so the parse is skipped and the
                // previous costupgrade is retried.
                if (Cost.text != "NO CASH")
                { costupgrade = int.Parse(Cost.text); }
                if (costupgrade > 0)
                { Checkstatus(checkstatusnumber, costupgrade, Upgradename); }
            }
        }


    }

    /// <summary>
    /// If stored cash covers the cost, it deducts the cost and sets the item's character to '1'. It
    /// then applies the item and resets Cost and Buy. Last, it refreshes the lock fading. Example:
    /// with 1000 cash, Helmet3 for 200 leaves 800 and turns "100000000" into "101000000". If cash
    /// is short, only Cost changes, to "NO CASH".
    /// </summary>
    void Checkstatus(int Upgradenumber, int upgradecost, string nameofupgrade)
    {
        if (upgradecost <= PlayerPrefs.GetInt(gameEnum.Earnedcash))
        {
            // Blocks the remaining Buy checks of the same click from charging again.
            ispurchased = true;
            print("num and cost" + Upgradenumber + " " + upgradecost + "name " + Upgradename);
            PlayerPrefs.SetInt(gameEnum.Earnedcash, PlayerPrefs.GetInt(gameEnum.Earnedcash) - upgradecost);
            Earnedcash.text = PlayerPrefs.GetInt(gameEnum.Earnedcash).ToString();
            if (nameofupgrade == "Bike")
            {
                string getStr = PlayerPrefs.GetString(gameEnum.Bikesunlocked);
                // Strings are immutable, so the one character is changed in a char array and a new
                // string is stored.
                char[] unlockFlags = getStr.ToCharArray();
                unlockFlags[Upgradenumber - 1] = '1';
                getStr = new string(unlockFlags);
                PlayerPrefs.SetString(gameEnum.Bikesunlocked, getStr);
                // A bought bike also sets biketexturechange.isbikeclicked. The other kinds call
                // the matching Change method on Helmetobj's Helmetchange component.
                countbike = Upgradenumber;
                biketexturechange.isbikeclicked = true;
                print("In bike");
            }
            if (nameofupgrade == "Helmet")
            {
                string getStr = PlayerPrefs.GetString(gameEnum.Helmetsunlocked);
                char[] unlockFlags = getStr.ToCharArray();
                unlockFlags[Upgradenumber - 1] = '1';
                getStr = new string(unlockFlags);
                PlayerPrefs.SetString(gameEnum.Helmetsunlocked, getStr);
                counthelmet = Upgradenumber;
                GameObject.Find("Helmetobj").GetComponent<Helmetchange>().Changehelmettexture();
                print("In Helmet");
            }
            if (nameofupgrade == "Jersey")
            {
                string getStr = PlayerPrefs.GetString(gameEnum.Jerseyunlocked);
                char[] unlockFlags = getStr.ToCharArray();
                unlockFlags[Upgradenumber - 1] = '1';
                getStr = new string(unlockFlags);
                PlayerPrefs.SetString(gameEnum.Jerseyunlocked, getStr);
                countjersey = Upgradenumber;
                GameObject.Find("Helmetobj").GetComponent<Helmetchange>().Changejersytexture();
                print("In Jersey");
            }
            if (nameofupgrade == "Pack")
            {
                string getStr = PlayerPrefs.GetString(gameEnum.Packsunlocked);
                char[] unlockFlags = getStr.ToCharArray();
                unlockFlags[Upgradenumber - 1] = '1';
                getStr = new string(unlockFlags);
                PlayerPrefs.SetString(gameEnum.Packsunlocked, getStr);
                countpack = Upgradenumber;
                GameObject.Find("Helmetobj").GetComponent<Helmetchange>().Changepacktexture();
                print("In Pack");
            }
            if (nameofupgrade == "Trouser")
            {
                string getStr = PlayerPrefs.GetString(gameEnum.Trouserunlocked);
                char[] unlockFlags = getStr.ToCharArray();
                unlockFlags[Upgradenumber - 1] = '1';
                getStr = new string(unlockFlags);
                PlayerPrefs.SetString(gameEnum.Trouserunlocked, getStr);
                countpaint = Upgradenumber;
                GameObject.Find("Helmetobj").GetComponent<Helmetchange>().Changepainttexture();
                print(getStr + " " + getStr + "num " + Upgradenumber);
                print("In Trouser");
            }
            Cost.text = "";
            Buy.texture = Resources.Load("Available") as Texture2D;
            Checklocks();
            // With 0 pending, Buy stays inert until another locked item is clicked.
            checkstatusnumber = 0;
        }
        else
        {
            Cost.text = "NO CASH";

        }
    }



    /// <summary>
    /// Writes a default only for keys that are missing, so existing progress, cash and unlocks are
    /// never overwritten.
    /// </summary>
    void Checkgameenums()
    {
        if (!PlayerPrefs.HasKey(gameEnum.Score))
        { PlayerPrefs.SetInt(gameEnum.Score, 0); }
        if (!PlayerPrefs.HasKey(gameEnum.LevelsUnlocked))
        { PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 1); }
        for (int i = 0; i < 9; i++)
        {
            if (!PlayerPrefs.HasKey(gameEnum.Bikesunlocked))
            { PlayerPrefs.SetString(gameEnum.Bikesunlocked, "100000000"); }
            if (!PlayerPrefs.HasKey(gameEnum.Helmetsunlocked))
            { PlayerPrefs.SetString(gameEnum.Helmetsunlocked, "100000000"); }
            if (!PlayerPrefs.HasKey(gameEnum.Packsunlocked))
            { PlayerPrefs.SetString(gameEnum.Packsunlocked, "100000000"); }
            if (!PlayerPrefs.HasKey(gameEnum.Jerseyunlocked))
            { PlayerPrefs.SetString(gameEnum.Jerseyunlocked, "100000000"); }
            if (!PlayerPrefs.HasKey(gameEnum.Trouserunlocked))
            { PlayerPrefs.SetString(gameEnum.Trouserunlocked, "100000000"); }
        }
        if (!PlayerPrefs.HasKey(gameEnum.Earnedcash))
        { PlayerPrefs.SetInt(gameEnum.Earnedcash, 0); }


        //For freecoins..
        if (!PlayerPrefs.HasKey(gameEnum.Likeus))
        { PlayerPrefs.SetString(gameEnum.Likeus, "false"); }
        if (!PlayerPrefs.HasKey(gameEnum.Share))
        { PlayerPrefs.SetString(gameEnum.Share, "false"); }
        if (!PlayerPrefs.HasKey(gameEnum.Download))
        { PlayerPrefs.SetString(gameEnum.Download, "false"); }
        if (!PlayerPrefs.HasKey(gameEnum.Booster))
        { PlayerPrefs.SetString(gameEnum.Booster, "false"); }
        if (!PlayerPrefs.HasKey(gameEnum.Pro))
        { PlayerPrefs.SetString(gameEnum.Pro, "false"); }
        if (!PlayerPrefs.HasKey(gameEnum.Super))
        { PlayerPrefs.SetString(gameEnum.Super, "false"); }
        if (!PlayerPrefs.HasKey(gameEnum.Mega))
        { PlayerPrefs.SetString(gameEnum.Mega, "false"); }
    }

    /// <summary>
    /// Runs at Start and after each purchase, fading each button to full alpha or to 0.3 over 0.5 s
    /// after a 0.5 s delay.
    /// </summary>
    void Checklocks() // To unlock locked bikes and Stuff
    {
        for (int i = 0; i < 13; i++)
        {
            // With LevelsUnlocked 4, Level1 to Level4 show at full alpha and Level5 to Level13 at
            // 0.3.
            if (PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) >= i + 1)
            {
                iTween.FadeTo(GameObject.Find("Level" + (i + 1)), iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.5f, "easetype", "easeOutExpo"));
            }
            else { iTween.FadeTo(GameObject.Find("Level" + (i + 1)), iTween.Hash("alpha", 0.3, "time", 0.5f, "delay", 0.5f, "easetype", "easeOutExpo")); }
        }
        for (int i = 0; i < 9; i++)
        {
            string bikename = PlayerPrefs.GetString(gameEnum.Bikesunlocked);
            string helmetname = PlayerPrefs.GetString(gameEnum.Helmetsunlocked);
            string packname = PlayerPrefs.GetString(gameEnum.Packsunlocked);
            string Jerseyname = PlayerPrefs.GetString(gameEnum.Jerseyunlocked);
            string Trousername = PlayerPrefs.GetString(gameEnum.Trouserunlocked);

            char bike = bikename[i];
            char helmet = helmetname[i];
            char pack = packname[i];
            char Jersey = Jerseyname[i];
            char Trouser = Trousername[i];

            // Only '0' dims an item; any other character shows it at full alpha.
            if (bike == '0')
            {
                iTween.FadeTo(GameObject.Find("Bike" + (i + 1)), iTween.Hash("alpha", 0.3, "time", 0.5f, "delay", 0.5f, "easetype", "easeOutExpo"));
            }
            else { iTween.FadeTo(GameObject.Find("Bike" + (i + 1)), iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.5f, "easetype", "easeOutExpo")); }

            if (helmet == '0')
            {
                iTween.FadeTo(GameObject.Find("Helmet" + (i + 1)), iTween.Hash("alpha", 0.3, "time", 0.5f, "delay", 0.5f, "easetype", "easeOutExpo"));
            }
            else { iTween.FadeTo(GameObject.Find("Helmet" + (i + 1)), iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.5f, "easetype", "easeOutExpo")); }

            if (pack == '0')
            {
                iTween.FadeTo(GameObject.Find("Pack" + (i + 1)), iTween.Hash("alpha", 0.3, "time", 0.5f, "delay", 0.5f, "easetype", "easeOutExpo"));
            }
            else { iTween.FadeTo(GameObject.Find("Pack" + (i + 1)), iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.5f, "easetype", "easeOutExpo")); }

            if (Jersey == '0')
            {
                iTween.FadeTo(GameObject.Find("Jacket" + (i + 1)), iTween.Hash("alpha", 0.3, "time", 0.5f, "delay", 0.5f, "easetype", "easeOutExpo"));
            }
            else { iTween.FadeTo(GameObject.Find("Jacket" + (i + 1)), iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.5f, "easetype", "easeOutExpo")); }

            if (Trouser == '0')
            {
                iTween.FadeTo(GameObject.Find("Paint" + (i + 1)), iTween.Hash("alpha", 0.3, "time", 0.5f, "delay", 0.5f, "easetype", "easeOutExpo"));
            }
            else { iTween.FadeTo(GameObject.Find("Paint" + (i + 1)), iTween.Hash("alpha", 1, "time", 0.5f, "delay", 0.5f, "easetype", "easeOutExpo")); }

        }


    }
}
