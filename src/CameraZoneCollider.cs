/*
 * Draws this object's unit cube, scaled by its transform, as an editor gizmo: a filled box at 0.3
 * alpha plus three nested wire boxes at full alpha in GizmoColor.
 */
using UnityEngine;

public class CameraZoneCollider : MonoBehaviour
{
    public Color GizmoColor = Color.red;
    
    private void OnDrawGizmos()
    {
        Color gizmoColor = GizmoColor;
        gizmoColor.a = .3f;

        Gizmos.color = gizmoColor;
        Gizmos.matrix = gameObject.transform.localToWorldMatrix;
        Gizmos.DrawCube(Vector3.zero, Vector3.one);

        gizmoColor.a = 1;
        Gizmos.color = gizmoColor;
        Gizmos.DrawWireCube(Vector3.zero, Vector3.one);
        Gizmos.DrawWireCube(Vector3.zero, Vector3.one * .997f);
        Gizmos.DrawWireCube(Vector3.zero, Vector3.one * 1.002f);
    }
}
