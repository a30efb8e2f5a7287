/*
 * When the collider named BikeCollisionBody enters, reports completion at this position to the
 * editor or game controller, chosen by isEditor, unless that controller is already completed. In
 * tutorial help mode the editor branch advances the help instead.
 */
using UnityEngine;

public class LevelFinishTrigger : MonoBehaviour 
{
	public bool isEditor;


	void Start ()
	{

	}

	void OnTriggerEnter2D (Collider2D colInfo)
	{
		if(isEditor)
		{
			if(colInfo.name == "BikeCollisionBody" && !LevelEditorController.isLevelCompleted)
			{
				if(Tutorialhelp.Obj && Tutorialhelp.HelpMode) 
				{
					Tutorialhelp.Helpcount ++;
					Tutorialhelp.Obj.Nexthelp();
				}
				else
				{
					LevelEditorController.NotifyLevelComplete(transform.position);
				}
			}
		}
		else if(colInfo.name == "BikeCollisionBody" && !GameController.isLevelCompleted)
		{	
			GameController.NotifyLevelComplete(transform.position);
		}
	}
}
