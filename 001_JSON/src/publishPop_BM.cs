/*
 * The popup that shows a published level's code.
 */
using UnityEngine;
using UnityEngine.UI;

public class publishPop_BM : MonoBehaviour
{
	public Text codeText;

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void ShowPublishedCode(string code)
	{
		codeText.text = code;
	}
}
