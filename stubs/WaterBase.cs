// Stand-in for Unity's standard assets water base (UnityStandardAssets.Water.WaterBase):
// only the shared water material the water scripts read.
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public class WaterBase : MonoBehaviour
    {
        public Material sharedMaterial;
    }
}
