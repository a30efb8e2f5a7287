/*
 * The player's bike in the race (and in the editor's test ride): dresses the rider, starts a replayed
 * level at the save point, and fails the level when it blows up.
 */
using UnityEngine;

public class RBike : MonoBehaviour
{
    public static RBike obj;
    public bool isEditor;
    public Renderer helmet, jacket, pant;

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

    public void SetHelmetTexture(Texture t)
    {
        helmet.material.mainTexture = t;
    }

    public void SetCharJacketTexture(Texture t)
    {
        jacket.material.mainTexture = t;
    }

    public void SetCharPantTexture(Texture t)
    {
        pant.material.mainTexture = t;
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
