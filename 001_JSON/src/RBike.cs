/*
 * The player's bike in the race (and in the editor's test ride): dresses the rider, starts a replayed
 * level at the save point, and fails the level when it blows up.
 */
using UnityEngine;

public class RBike : RBike_Upgrade
{
    public static RBike obj;
    public bool isEditor;

    void Awake()
    {
        obj = this;
    }

    void Start()
    {
        if (GameController.savepoint != Vector3.one)
        {
            transform.position = GameController.savepoint;
        }
    }

    public void Exploid()
    {
        if (isEditor)
        {
            LevelEditorController.NotifyLevelFail();
        }
        else
        {
            GameController.NotifyLevelFail();
        }
    }

    // Removes the bike of the editor's test ride.
    public void ClearBikeSet()
    {
        Destroy(gameObject);
        obj = null;
    }
}
