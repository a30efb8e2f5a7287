/*
 * Adds nothing of its own; it inherits Displace, so attaching it switches water vertex
 * displacement on.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [RequireComponent (typeof(WaterBase))]
    [ExecuteInEditMode]
    public class GerstnerDisplace : Displace
    { // this script adds actual gerstner wave animation (vertex displacement) to water component
    }
}
