/*
 * Points the Cinemachine virtual camera on this object at the player's ball at Start; SetTarget
 * sets both its LookAt and Follow target.
 */
using Cinemachine;
using UnityEngine;

public class CameraTargetControl : MonoBehaviour 
{
	public CinemachineVirtualCameraBase VirtualCameraBase;

	void Awake () 
	{
		VirtualCameraBase = GetComponent <CinemachineVirtualCameraBase> ();
	}

	void Start ()
	{
		SetTarget (BallsManager.MyBall.transform);
	}

	public void SetTarget (Transform target)
	{
		VirtualCameraBase.LookAt = target;
		VirtualCameraBase.Follow = target;
	}
}
