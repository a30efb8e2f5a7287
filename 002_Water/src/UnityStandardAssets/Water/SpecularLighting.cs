/*
 * Every frame, copies the forward direction of the assigned light into the _WorldLightDir vector
 * of the WaterBase's shared material.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [RequireComponent (typeof(WaterBase))]
    [ExecuteInEditMode]
    public class SpecularLighting : MonoBehaviour
    {
        public Transform specularLight;
        private WaterBase m_WaterBase;
        
        public void Start()
        {
            m_WaterBase = (WaterBase)gameObject.GetComponent(typeof(WaterBase));
        }


        public void Update()
        {
            // Looked up again when missing, for example if the WaterBase was added after Start
            // ran.
            if (!m_WaterBase)
            {
                m_WaterBase = (WaterBase)gameObject.GetComponent(typeof(WaterBase));
            }
        
            if (specularLight && m_WaterBase.sharedMaterial)
            {
                m_WaterBase.sharedMaterial.SetVector("_WorldLightDir", specularLight.transform.forward);
            }
        }
    }
}
