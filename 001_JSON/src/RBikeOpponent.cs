/*
 * The opponent's bike in a multiplayer race: dresses its rider; DemoGUI moves it.
 */
using UnityEngine;

public class RBikeOpponent : MonoBehaviour
{
    public Renderer helmet, jacket, pant;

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
}
