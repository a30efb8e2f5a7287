/*
 * Reads the MultiLanguage text resource as a table whose first row names the languages after a key
 * column, and whose other rows hold a key followed by one text per language. Awake keeps the
 * object alive across scenes and loads the table at once. Update reloads it when the download
 * callback raises its flag. ExecuteText builds the language list, SelectedLanguage picks the saved
 * choice, and setLanguage fills the static key-to-text map for that column and raises
 * languageSetupEvent. Menus then read texts through getTxtFromXml or getNsetText.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Net;
using System.Threading;
using System.ComponentModel;
using System.Collections.Generic;

public class languageSetup : MonoBehaviour

{																														
	public const string DOWNLOAD_XML_URL= "http://languages.example/languageDoc.xml";
	private static WebClient webClient = new WebClient ();

	internal static XmlDocument xmlLangDoc;
	private Thread thread;
	public bool isXMLFromResource;
	private static System.Diagnostics.Stopwatch sw;
	private bool isXmlDownloaded;
	public XmlNode selectedLanguage;
	/// <summary>
	/// Set in Awake to the newest instance, so other code reaches the loaded texts through it.
	/// </summary>
	public static languageSetup langObj;
	public string localLanguage;
	private string returnedTxt;
	public string resLoadPath;
	public List<string> languagesList;
	public Font[] LanguageFonts;
	public Font buttonsFont;
	[HideInInspector]
	public string[] AllDataInRows;
	/// <summary>
	/// Shared by all instances and built only by setLanguage; until a setLanguage succeeds,
	/// lookups return empty strings.
	/// </summary>
	public static Dictionary<string, string>  AllAttributes;
	[HideInInspector]
	public int index;
	string textFrmXml;

	public delegate void langSetup ();
	public static event langSetup languageSetupEvent;

	void Awake() {
		DontDestroyOnLoad(gameObject);
		langObj = this;
		webClient.DownloadFileCompleted += new AsyncCompletedEventHandler (Completed);
		resLoadPath = "english/";
		loadXmlData ();
	}

	void OnDestroy() {
		webClient.DownloadFileCompleted -= Completed;
	}

	void Start () {
		
	}

	void Update() {
		// Cleared before reloading so each completed download rereads the table only once.
		if(isXmlDownloaded) {
			isXmlDownloaded = false;
			loadXmlData();
		}
	}

	private void loadXmlData() {
		Debug.LogWarning ("loadXmlData");
		readLocalData();
	}
	
	private void readLocalData() {
		Debug.LogWarning("language setup Reading xml from resources..");
		xmlLangDoc = new XmlDocument();
		TextAsset t = Resources.Load ("MultiLanguage") as TextAsset;
		ExecuteText(t.text);
	}

	public void ReadXML() {

	}

	public static void DownloadXML() {

	}

	private void Completed(object sender, AsyncCompletedEventArgs e) {
		sw.Reset ();
		isXmlDownloaded = true;
		Debug.LogWarning ("language xml Download Completed in callback");
		thread.Abort ();
	}
	
	public void ExecuteText(string str) {
		AllDataInRows = str.Split (new char[] {'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
		Debug.Log ("----- AllDataInRows count:::"+AllDataInRows.Length+":::data:::"+AllDataInRows[0]);
		string[] languages = SplitText (AllDataInRows [0], '\t');
		string language = SelectedLanguage ();
		Debug.Log("---- languages length::"+languages.Length);
		languagesList.Clear ();
		// Starts at 1 to skip the key column; a header "key\tEnglish\tFrench" gives the list
		// english, french.
		for (int i=1; i<languages.Length; i++) {
			languagesList.Add(languages[i].ToLower());
		}
		setLanguage(language);
	}
	
	private string SelectedLanguage () {
		localLanguage = Application.systemLanguage.ToString ().ToLower ();
		Debug.Log ("---- locallangugae:::" + localLanguage);
		// The saved choice wins; on the first run english is stored and returned.
		localLanguage = "english";
		if (!PlayerPrefs.HasKey ("selectedLanguage")) {
			PlayerPrefs.SetString ("selectedLanguage", localLanguage);
		} else {
			localLanguage = PlayerPrefs.GetString ("selectedLanguage", localLanguage);
		}
		return localLanguage;
	}
	
	
	string[]  SplitText(string info, char splitChar) {
		return info.Split(splitChar);
	}
	
	public void setLanguage(string localLang) {
		index = -1;
		for(int i=0; i<languagesList.Count; i++)
		{
			// The list is lowercased, so the match ignores case; with english, french, "French"
			// gives index 2.
			if(localLang.ToLower()==languagesList[i])
			{
				index = i+1;
				break;
			}
		}
		if (index == -1) {
			Debug.LogError("Language not found");
			return;
		}
		if (AllDataInRows.Length > 0) {
			AllAttributes = new Dictionary<string, string>();
		}
		for(int i=1; i<AllDataInRows.Length; i++)
		{
			string[] row = SplitText(AllDataInRows[i], '\t');
			// A duplicate key makes Add throw, and every row must have a cell at index; blank lines
			// were dropped with the line breaks.
			AllAttributes.Add(row[0], row[index]);
		}

		if (languageSetupEvent != null) {
			languageSetupEvent ();		
		}
	}

	//Get text from xml
	public string getTxtFromXml (string attributeValue) {
		// A missing key, or a map not built yet, returns an empty string, not null.
		returnedTxt = string.Empty;
		if (AllAttributes != null && AllAttributes.ContainsKey (attributeValue)) {
			returnedTxt = AllAttributes [attributeValue];
		}
		return returnedTxt;
	}

	//Get text with splitting with "_"
	public string getNsetText (string attributeValue) {
		textFrmXml = getTxtFromXml(attributeValue);
		if (!textFrmXml.Equals(string.Empty)) {
			// Each underscore becomes a line break, so "Play_Again" returns "Play\nAgain"; the
			// empty check skips missing keys.
			string[] data = textFrmXml.Split('_');
			textFrmXml = data[0];
			if(data.Length>1) {
				for (int i=1; i<data.Length; i++) {
					textFrmXml = textFrmXml+"\n"+data[i];
				}
			}
		}
		return textFrmXml;
	}
}
