/*
 * Invites friends to the level editor through the share popup.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static AdsManager mee;

	void Awake()
	{
		mee = this;
	}

	public void InviteForLevelEditor(int from)
	{
		if (gameConfigs.mee)
		{
			gameConfigs.mee.ShareNativePopup(gameConfigs.shareDynamicLink, gameConfigs.mee.gameName, gameConfigs.mee.description, "LevelEditor" + from);
		}
	}
}
