/*
 * Each time this is enabled, adds Cinemachine custom blends to the scene's CinemachineBrain for
 * every DynamicCinemachineBlend under this object. Depending on its flags, each one adds a blend
 * from any camera to its GameObject's name and/or from that name to any camera. These come after
 * the blends kept from the brain. It can also replace the brain's default blend. A fresh
 * CinemachineBlenderSettings is built each time and assigned only if it holds at least one blend.
 */
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class DymamicCinemachineBlendController : MonoBehaviour
{
    private CinemachineBlenderSettings m_CustomBlendSettings;

    public bool OverrideDefaultBlend;
    public CinemachineBlendDefinition DefaultBlendForLevel;

    private void OnEnable()
    {
        SetUp();
    }

    private void SetUp()
    {
        CinemachineBrain cameraBrain = GameObject.FindObjectOfType<CinemachineBrain>();
        if (cameraBrain == null)
        {
            Debug.LogError("Missing the Camera Brain");
            return;
        }
        
        if (OverrideDefaultBlend)
        {
            cameraBrain.m_DefaultBlend = DefaultBlendForLevel;
        }


        // The blends the brain had before the first set-up (none without an asset) are kept and the
        // dynamic ones are added after them, so enabling again does not add them twice.
        if (m_CustomBlendSettings == null)
        {
            m_CustomBlendSettings = cameraBrain.m_CustomBlends ?? ScriptableObject.CreateInstance<CinemachineBlenderSettings>();
        }
        CinemachineBlenderSettings newSettings = DynamicBlenderSettings(m_CustomBlendSettings.m_CustomBlends);

        // An empty result leaves the brain's current settings unchanged.
        if (newSettings.m_CustomBlends.Length > 0)
        {
            cameraBrain.m_CustomBlends = newSettings;
        } else
        {
            Debug.Log("No Settings to Replace");
        }
        
        
    }

    private CinemachineBlenderSettings DynamicBlenderSettings(CinemachineBlenderSettings.CustomBlend[] SceneBlendsToKeep = null)
    {
        CinemachineBlenderSettings customBlends = ScriptableObject.CreateInstance<CinemachineBlenderSettings>();
        List<CinemachineBlenderSettings.CustomBlend> customBlendsList = new List<CinemachineBlenderSettings.CustomBlend>();

        if (SceneBlendsToKeep != null)
        {
            foreach (var blend in SceneBlendsToKeep)
            {
                customBlendsList.Add(blend);
            }
        }

        List<DynamicCinemachineBlend> sceneBlends = GetDyanmicBlends();

        foreach (DynamicCinemachineBlend sceneBlend in sceneBlends)
        {
            // Cinemachine matches custom blends by camera name, so this GameObject's name is what
            // m_From and m_To are compared against.
            string sceneBlendName = sceneBlend.gameObject.name;
            // This is Cinemachine's wildcard label that matches any camera in blender settings.
            string ANY_CAMERA = "**ANY CAMERA**";

            if(sceneBlend.BlendToEnabled)
            {
                CinemachineBlenderSettings.CustomBlend blendTo = new CinemachineBlenderSettings.CustomBlend();
                blendTo.m_From = ANY_CAMERA;
                blendTo.m_To = sceneBlendName;

                blendTo.m_Blend = sceneBlend.BlendToThisCamera;

                customBlendsList.Add(blendTo);
            }

            if (sceneBlend.BlendFromEnabled)
            {
                CinemachineBlenderSettings.CustomBlend blendFrom = new CinemachineBlenderSettings.CustomBlend();
                blendFrom.m_From = sceneBlendName;
                blendFrom.m_To = ANY_CAMERA;

                blendFrom.m_Blend = sceneBlend.BlendFromThisCamera;

                customBlendsList.Add(blendFrom);
            }
        }

        customBlends.m_CustomBlends = customBlendsList.ToArray();

        return customBlends;
    }

    private List<DynamicCinemachineBlend> GetDyanmicBlends()
    {
        List<DynamicCinemachineBlend> sceneBlends = new List<DynamicCinemachineBlend>();

        // Passing true includes blends on inactive children.
        GetComponentsInChildren(true, sceneBlends);

        return sceneBlends;
    }

}
