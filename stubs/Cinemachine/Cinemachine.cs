// Stand-in for Cinemachine: virtual cameras by priority, a brain that cuts to the live one (never blending), blend settings kept as data.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    [Serializable]
    public struct CinemachineBlendDefinition
    {
        public enum Style { Cut, EaseInOut }
        public float m_Time;
        public CinemachineBlendDefinition(Style style, float time) { m_Time = time; }
    }

    public class CinemachineBlenderSettings : ScriptableObject
    {
        [Serializable]
        public struct CustomBlend
        {
            public string m_From, m_To;
            public CinemachineBlendDefinition m_Blend;
        }
        public CustomBlend[] m_CustomBlends = new CustomBlend[0];
    }

    public abstract class CinemachineVirtualCameraBase : MonoBehaviour
    {
        // Enabled cameras, most recently enabled last: among equal priorities the latest one is live.
        internal static readonly List<CinemachineVirtualCameraBase> Live = new List<CinemachineVirtualCameraBase>();
        static CinemachineVirtualCameraBase() { EngineHost.WorldReset += Live.Clear; }

        public int Priority = 10;
        public Transform LookAt { get; set; }
        public Transform Follow { get; set; }

        void OnEnable() { Live.Remove(this); Live.Add(this); }
        void OnDisable() { Live.Remove(this); }
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase { }

    public class CinemachineBrain : MonoBehaviour
    {
        public CinemachineBlendDefinition m_DefaultBlend = new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, 2f);
        // No custom blend asset until a scene assigns one.
        public CinemachineBlenderSettings m_CustomBlends;

        public bool IsBlending => false;

        public CinemachineVirtualCameraBase ActiveVirtualCamera
        {
            get
            {
                CinemachineVirtualCameraBase best = null;
                foreach (var cam in CinemachineVirtualCameraBase.Live)
                    if (cam && (best == null || cam.Priority >= best.Priority)) best = cam;
                return best;
            }
        }

        // Cuts the camera to the live virtual camera's pose each frame.
        void LateUpdate()
        {
            var cam = ActiveVirtualCamera;
            if (cam == null) return;
            transform.position = cam.transform.position;
            transform.rotation = cam.transform.rotation;
        }
    }
}
