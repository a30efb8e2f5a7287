/*
 * Dresses the old menu's rider: View... previews the item picked in Menu_OLD, Change... wears the
 * one owned (both 1-based).
 */
using UnityEngine;

public class Helmetchange : MonoBehaviour
{
    /// <summary>
    /// Each array is ordered by item number: item n's texture sits at index n - 1.
    /// </summary>
    public Texture[] helmets, jerseys, packs, paints;
    public Renderer helmetRenderer, jerseyRenderer, packRenderer, paintRenderer;

    public void Viewhelmettexture()
    {
        Wear(helmetRenderer, helmets, Menu_OLD.helmetcount);
    }

    public void Viewjersytexture()
    {
        Wear(jerseyRenderer, jerseys, Menu_OLD.jerseycount);
    }

    public void Viewpacktexture()
    {
        Wear(packRenderer, packs, Menu_OLD.packcount);
    }

    public void Viewpainttexture()
    {
        Wear(paintRenderer, paints, Menu_OLD.paintcount);
    }

    public void Changehelmettexture()
    {
        Wear(helmetRenderer, helmets, Menu_OLD.counthelmet);
    }

    public void Changejersytexture()
    {
        Wear(jerseyRenderer, jerseys, Menu_OLD.countjersey);
    }

    public void Changepacktexture()
    {
        Wear(packRenderer, packs, Menu_OLD.countpack);
    }

    public void Changepainttexture()
    {
        Wear(paintRenderer, paints, Menu_OLD.countpaint);
    }

    /// <summary>
    /// number is the 1-based item count from Menu_OLD, so 1 picks textures[0] and 3 picks
    /// textures[2]; 0 or a number above the array's length throws. Setting material rather than
    /// sharedMaterial changes only this renderer's own material.
    /// </summary>
    void Wear(Renderer part, Texture[] textures, int number)
    {
        part.material.mainTexture = textures[number - 1];
    }
}
