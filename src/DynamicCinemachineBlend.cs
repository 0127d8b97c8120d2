/*
 * Stores blend settings for blending into and out of this camera, each with an on/off flag.
 */
using Cinemachine;
using UnityEngine;

public class DynamicCinemachineBlend : MonoBehaviour 
{
	public CinemachineBlendDefinition BlendToThisCamera;
	public CinemachineBlendDefinition BlendFromThisCamera;

	public bool BlendToEnabled = true;
	public bool BlendFromEnabled = true;
}
