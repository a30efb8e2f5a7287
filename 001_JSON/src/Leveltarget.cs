/*
 * Runs the in-level HUD. This covers the countdown timer drawn in OnGUI, the pause button and its
 * menu animations, the level-1 help prompts, and the clicks on the GUITexture buttons that replay,
 * go home, or resume. Awake finds the Levelfail object, disables its script, and restarts the
 * timer clock when isreset is set. Start copies Targettime and Score into static fields and
 * rescales the GUI textures. Static fields keep state across scene reloads and share it with other
 * classes, for example the help step count, isboost and the startTime that the countdown is
 * measured from.
 */
using UnityEngine;

public class Leveltarget:MonoBehaviour
{
	/// <summary>
	/// Static, so it outlasts Application.LoadLevel. It is set by the Pausereplay button and read
	/// in the reloaded scene's Awake.
	/// </summary>
	public static bool isreset;
	public static bool ispaused;
	public Transform Pausesetup;
	public int Score;
	/// <summary>
	/// Static copy of Score, written in Start.
	/// </summary>
	public static int Scoretoassign;
	public static bool isboost;
	/// <summary>
	/// Help-step index that Update compares with 0 to 4. Here it is only reset to 0 in Start.
	/// </summary>
	public static int count;
	public int Targettime;
	/// <summary>
	/// Static copy of Targettime, written in Start.
	/// </summary>
	public static int Timetoassign;
	private GameObject helpobj;
	public static int levelcount;
	public AudioClip[] Audiosounds;
	private 	RaycastHit hit;
	Ray ray;

	public static  GameObject Levelfailobj = null;
	
	public static bool skipIt;
	
	void Awake()
	{
		// GameObject.Find returns only active objects, so the Levelfail object must be active at
		// this point or the next line throws.
		Levelfailobj = GameObject.Find("Levelfail");
		
		Levelfailobj.GetComponent<Levelfail>().enabled = false;
		
		// Makes the countdown start from now after a pause-menu replay.
		if (isreset) {
			ResetTimer ();
		}
	}

	void Start () {
		myFont = Resources.Load("calibrib") as Font;
		isboost = false;
		count = 0;
		GetComponent<AudioSource>().Play();

		Timetoassign = Targettime;
		countDownSeconds = Targettime;
		Scoretoassign = Score;
		ispaused = false;

		pausetex = Resources.Load("Pause") as Texture2D;
	
		// Compares the scene name from its sixth character onward. A six-character name ending in
		// "1" matches, and a name shorter than five characters throws.
		if(Application.loadedLevelName.Substring(5) == "1"){
			helpobj = GameObject.Find("Helptextures");
			foreach(Transform child in helpobj.transform){
			// Each child's inset is resized from its original size against a 1280x720 reference.
			// The new width and height are Screen.width divided by the Guitexscale.ydashval and
			// zval values read after the call. The origin is reset to 0,0.
			Guitexscale.buttoncalculations(child.GetComponent<GUITexture>().pixelInset.width, child.GetComponent<GUITexture>().pixelInset.height, 1280, 720);
			child.GetComponent<GUITexture>().pixelInset=new Rect(0,0,(Screen.width/Guitexscale.ydashval),(Screen.width/Guitexscale.zval));
			}
		}
	
		foreach(Transform child in Pausesetup){
		Guitexscale.buttoncalculations(child.GetComponent<GUITexture>().pixelInset.width, child.GetComponent<GUITexture>().pixelInset.height, 1280, 720);
		child.GetComponent<GUITexture>().pixelInset=new Rect(0,0,(Screen.width/Guitexscale.ydashval),(Screen.width/Guitexscale.zval));
		}

		foreach(Transform child in GameObject.Find("Controls").transform){
		Guitexscale.buttoncalculations(child.GetComponent<GUITexture>().pixelInset.width, child.GetComponent<GUITexture>().pixelInset.height, 1280, 720);
		child.GetComponent<GUITexture>().pixelInset=new Rect(0,0,(Screen.width/Guitexscale.ydashval),(Screen.width/Guitexscale.zval));
		}
	}

		void Update () {
		
		// Help prompts run only in the matching scene, and only once the intro has been skipped.
		if(Application.loadedLevelName.Substring(5) == "1" && Introcam.isskiped){
		
		// count picks the step: 0 shows the accelerate help, and each later step slides the
		// previous prompt down to y -1.5 and brings the next one in. Step 4 only hides the left
		// help. These calls are made on every frame in which count holds that value.
		if (count == 0) {
		iTween.MoveTo(GameObject.Find("Accelhelp"), iTween.Hash ("y", 0.25, "time", 0.5f, "delay", 2, "easeType", "easeOutExpo"));
	}	

	if (count == 1) {
	iTween.MoveTo(GameObject.Find("Accelhelp"), iTween.Hash ("y", -1.5f, "time", 0.5f, "delay", 0.5f, "easeType", "easeInExpo"));
	iTween.MoveTo(GameObject.Find("Brakehelp"), iTween.Hash ("y", 0.05, "time", 0.5f, "delay", 1, "easeType", "easeOutExpo"));
	}

	if (count == 2) {
	iTween.MoveTo(GameObject.Find("Brakehelp"), iTween.Hash ("y", -1.5f, "time", 0.5f, "delay", 0.5, "easeType", "easeInExpo"));
	iTween.MoveTo(GameObject.Find("Righthelp"), iTween.Hash ("y", 0.25, "time", 0.5f, "delay", 1, "easeType", "easeOutExpo"));
	}

	if (count == 3) {
	iTween.MoveTo(GameObject.Find("Righthelp"), iTween.Hash ("y", -1.5f, "time", 0.5f, "delay", 0.5, "easeType", "easeInExpo"));
	iTween.MoveTo(GameObject.Find("Lefthelp"), iTween.Hash ("y", 0.05, "time", 0.5f, "delay", 1, "easeType", "easeOutExpo"));
	}

	if (count == 4) {
	iTween.MoveTo(GameObject.Find("Lefthelp"), iTween.Hash ("y", -1.5, "time", 0.5f, "delay", 0.5, "easeType", "easeInExpo"));
	}

	// One-shot request: it shows the boost help, hides it again 4.5 seconds later, and then clears
	// the flag.
	if (isboost == true) {
	iTween.MoveTo(GameObject.Find("Boosthelp"), iTween.Hash ("y", 0.25f, "time", 0.5f, "delay", 0.5, "easeType", "easeOutExpo"));
	iTween.MoveTo(GameObject.Find("Boosthelp"), iTween.Hash ("y", -1.5f, "time", 0.5f, "delay", 4.5, "easeType", "easeInExpo"));
	isboost = false;
	}

	//for Help
	
	if (ispaused == false) {
	
	foreach(Transform child in GameObject.Find("Helptextures").transform){
	child.GetComponent<GUITexture>().enabled = true;
	}

	}

	if (ispaused == true) {
	foreach(Transform child in GameObject.Find("Helptextures").transform){
	child.GetComponent<GUITexture>().enabled = false;
	}
	}
	}
		// Clicks are ignored while the more-games view is showing.
		if (Input.GetMouseButtonDown (0) && !gameConfigs.ismoreGamesShowing) {
			clickcontrol(Input.mousePosition);
		}

	}

	void Changeclip(){
	print ("executing");
	GetComponent<AudioSource>().enabled = true;
	// Switches this object's AudioSource to the second clip and restarts it.
	GetComponent<AudioSource>().clip = Audiosounds[1];
	GetComponent<AudioSource>().Play();
	}

	
	/// <summary>
	/// Tests the click against every button's screen rectangle. The tests are separate ifs, so a
	/// point inside overlapping rectangles triggers each matching action. Each button is looked up
	/// by name, so an inactive or missing one makes Find return null and the call throw.
	/// </summary>
	void clickcontrol(Vector2 pos){
		if(GameObject.Find("LevelReplay").GetComponent<GUITexture>().GetScreenRect().Contains(pos)){
			Application.LoadLevel(Application.loadedLevelName);
			// timeScale is global, so it is set back to 1 to undo a pause. Volume is restored
			// unless muted, undoing the zero set by Pause.
			Time.timeScale = 1; 

			// Static, so it survives the reload it follows.
			skipIt = true;
			if (!MuteMusic.IsMute) 
			{
				AudioListener.volume = 1;
			}
		}
		if(GameObject.Find("LevelHome").GetComponent<GUITexture>().GetScreenRect().Contains(pos)){
			Application.LoadLevel("Menu");
			Time.timeScale = 1; 
			if (!MuteMusic.IsMute) 
			{
				AudioListener.volume = 1;
			}
		}
		if(GameObject.Find("Pausehome").GetComponent<GUITexture>().GetScreenRect().Contains(pos)){
			Application.LoadLevel("Menu");
			Time.timeScale = 1; 
			if (!MuteMusic.IsMute) 
			{
				AudioListener.volume = 1;
			}
		}
		if(GameObject.Find("Pausereplay").GetComponent<GUITexture>().GetScreenRect().Contains(pos)){
			// Set before the reload so the new scene's Awake restarts the timer. The player's
			// current position is stored in triggercheck.savepos.
			isreset = true;
			triggercheck.savepos = GameObject.Find("Playerpos").transform.position;
			Application.LoadLevel(Application.loadedLevelName);
			ResetTimer();
			Time.timeScale = 1; 
			if (!MuteMusic.IsMute) 
			{
				AudioListener.volume = 1;
			}
		}
		if(GameObject.Find("Pausecontinue").GetComponent<GUITexture>().GetScreenRect().Contains(pos)){
			// Cancels the Pause queued one second after pressing pause, so resuming within that
			// second does not freeze time afterwards.
			CancelInvoke("Pause");
			Time.timeScale = 1; 
			ispaused = false;
			// The pause background is stretched to full screen and faded out, and the menu buttons
			// slide to x 1.5. Controls returns to the origin from the x of 10 that pausing moved
			// it to.
			GameObject.Find("Pausebg").GetComponent<GUITexture>().pixelInset = new Rect( 0 , 0, Screen.width, Screen.height );
			iTween.FadeTo(GameObject.Find("Pausebg"), iTween.Hash("alpha", 0 , "time", 0.1 , "delay", 0.1 , "easetype", "easeOutExpo"));
			iTween.FadeTo(GameObject.Find("Pausebox"), iTween.Hash("alpha", 0 , "time", 0.1 , "delay", 0.1 , "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("Pausehome"), iTween.Hash("x", 1.5 , "time", 0.1 , "delay", 0.1 , "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("Pausemoregames"), iTween.Hash("x", 1.5 , "time", 0.1 , "delay", 0.1 , "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("Pausereplay"), iTween.Hash("x", 1.5 , "time", 0.1 , "delay", 0.1 , "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("Pausesound"), iTween.Hash("x", 1.5 , "time", 0.1 , "delay", 0.1 , "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("Pausecontinue"), iTween.Hash("x", 1.5 , "time", 0.1 , "delay", 0.1 , "easetype", "easeOutExpo"));
			GameObject.Find("Controls").transform.position = new Vector3(0,0,0);
			if (!MuteMusic.IsMute) 
			{
				AudioListener.volume = 1;
			}
		}
	}

	/// <summary>
	/// Time.time at the last ResetTimer. The countdown is measured from this value.
	/// </summary>
	public static float startTime;
	public static float restSeconds;
	public static int roundedRestSeconds;
	private int displaySeconds;
	private int displayMinutes;
	private float countDownSeconds;
	private string text;
	private int targetseconds;
	private Font myFont;
	private Texture2D pausetex;
	private GUIStyle style = new GUIStyle();
	private GUIStyle myStyle = new GUIStyle();

	/// <summary>
	/// The pause button is drawn only when not paused and not crashed. At a screen width of 1280
	/// its rectangle sits at about x 1207.5 and y 13.3 and measures 64 by 64.
	/// </summary>
	void OnGUI () {
		if(!ispaused && Motorcycle_Controller.crash == false) {
		if(GUI.Button (new Rect(Screen.width/1.06f,Screen.width/96,Screen.width/20,Screen.width/20),pausetex,style)){
			ispaused = true;
			// Moves the controls to x 10 to take them off screen while paused.
			GameObject.Find("Controls").transform.position = new Vector3(10,0,0);
			iTween.FadeTo(GameObject.Find("Pausebg"), iTween.Hash("alpha", 0.25 , "time", 0.5f , "delay", 0.2 , "easetype", "easeInExpo"));
			iTween.FadeTo(GameObject.Find("Pausebox"), iTween.Hash("alpha", 0.5 , "time", 0.5f , "delay", 0.2 , "easetype", "easeInExpo"));
			iTween.MoveTo(GameObject.Find("Pausehome"), iTween.Hash("x", 0.3 , "time", 0.5f , "delay", 0.2 , "easetype", "easeInExpo"));
			iTween.MoveTo(GameObject.Find("Pausemoregames"), iTween.Hash("x", 0.66 , "time", 0.5f , "delay", 0.2 , "easetype", "easeInExpo"));
			iTween.MoveTo(GameObject.Find("Pausereplay"), iTween.Hash("x", 0.41 , "time", 0.5f , "delay", 0.2 , "easetype", "easeInExpo"));
			iTween.MoveTo(GameObject.Find("Pausesound"), iTween.Hash("x", 0.54 , "time", 0.5f , "delay", 0.2 , "easetype", "easeInExpo"));
			iTween.MoveTo(GameObject.Find("Pausecontinue"), iTween.Hash("x", 0.28 , "time", 0.5f , "delay", 0.2 , "easetype", "easeInExpo"));
			// The menu tweens finish at 0.7 seconds (0.2 delay plus 0.5 duration), before Pause
			// zeroes timeScale at 1 second.
			Invoke("Pause", 1f);
		}
		}

		myStyle.font = myFont;
			myStyle.normal.textColor = Color.yellow;
			myStyle.fontSize = Screen.width/30;
	
		// The timer is hidden once the level is finished, in a scene whose name suffix is "0",
		// while paused, or before the intro sets nowstart.
		if(!Finishblast.isfinished && Application.loadedLevelName.Substring(5) != "0" && ispaused == false && Introcam.nowstart){
		
			float guiTime = Time.time - startTime;
			
			// Time.time stops advancing while timeScale is 0, so paused time does not use up the
			// countdown.
			restSeconds = countDownSeconds - guiTime;

			// Example: a Targettime of 90 with 25.3 seconds elapsed gives 64.7, which rounds up to
			// 65 and shows as 01:05. After time runs out, -3.2 rounds up to -3, and Abs shows it
			// as 00:03.
			roundedRestSeconds = Mathf.CeilToInt(restSeconds);

			displaySeconds = Mathf.Abs(roundedRestSeconds % 60);
			displayMinutes = Mathf.Abs(roundedRestSeconds / 60);
			text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
			GUI.Label(new Rect((Screen.width / 1.18f),(Screen.width / 48),(Screen.width / 3.5f),(Screen.width / 3.5f)), text, myStyle);
			}
	}

		
		
		
		/// <summary>
		/// Restarts the countdown by stamping the current time. It is called from Awake when
		/// isreset is set and from the Pausereplay button.
		/// </summary>
		public static void ResetTimer() {
			 startTime = Time.time;
		}
		/// <summary>
		/// Mutes the global listener and freezes time. Continue, and each button that loads a
		/// scene, set timeScale back to 1.
		/// </summary>
		void Pause(){
			AudioListener.volume = 0;
			 Time.timeScale = 0; 
		}
}
