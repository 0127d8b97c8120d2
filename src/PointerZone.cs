/*
 * Acts as a trigger volume that retargets the camera when an object tagged ball enters, either
 * back to the hole or toward a chosen object.
 */
using UnityEngine;

public class PointerZone : MonoBehaviour
{
    /// <summary>
    /// Used only when backToHole is false.
    /// </summary>
    [SerializeField] private GameObject pointAt = null;
    [SerializeField] private bool backToHole = false;

    private void OnTriggerEnter(Collider ball)
    {
        if (ball.tag.Equals("ball"))
        {
            if (backToHole)
            {
                CameraManager.Instance.pointAtHole = true;
            }
            else
            {
                CameraManager.Instance.pointAtHole = false;
                CameraManager.Instance.pointAtObject = pointAt;
            }
        }
    }
}
