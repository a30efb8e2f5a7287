/*
 * The level editor's tutorial: in help mode each finish shows the next help (helps[Helpcount]).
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
	}

	public void Nexthelp()
	{
		if (Helpcount >= helps.Length)
		{
			return;
		}
		for (int i = 0; i < helps.Length; i++)
		{
			helps[i].SetActive(i == Helpcount);
		}
	}
}
