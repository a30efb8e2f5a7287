/*
 * Set when the old menu picks or buys a bike, so that the bike's look is changed.
 */
using UnityEngine;

public class biketexturechange : MonoBehaviour
{
    public static bool isbikeclicked;
}
