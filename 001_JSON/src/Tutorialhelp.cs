/*
 * The level editor's tutorial: its scene starts in help mode at the first help, and each finish
 * shows the next help (helps[Helpcount]); once the last help shows, the next finish completes the level.
 */
using UnityEngine;

public class Tutorialhelp : MonoBehaviour
{
	public static Tutorialhelp Obj;
	public static bool HelpMode;
	public static int Helpcount;
	public GameObject[] helps;

	void Awake()
	{
		Obj = this;
		HelpMode = true;
		Helpcount = 0;
	}

	public void Nexthelp()
	{
		for (int i = 0; i < helps.Length; i++)
		{
			helps[i].SetActive(i == Helpcount);
		}
		HelpMode = Helpcount < helps.Length - 1;
	}
}
