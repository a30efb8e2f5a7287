/*
 * Scales a GUITexture's size made for a reference screen: after buttoncalculations,
 * Screen.width / ydashval is the scaled width and Screen.width / zval the scaled height.
 */
using UnityEngine;

public static class Guitexscale
{
	public static float ydashval, zval;

	public static void buttoncalculations(float width, float height, float refWidth, float refHeight)
	{
		// Screen.width / ydashval = width * Screen.width / refWidth
		ydashval = refWidth / width;
		// Screen.width / zval = height * Screen.height / refHeight
		zval = Screen.width * refHeight / (height * Screen.height);
	}
}
