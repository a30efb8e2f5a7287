/*
 * The bike shown on the menu's upgrade page: dresses its rider with the chosen textures (the race's
 * bikes, RBike and RBikeOpponent, dress theirs the same way).
 */
using UnityEngine;

public class RBike_Upgrade : MonoBehaviour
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
