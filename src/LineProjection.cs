/*
 * Each LateUpdate, draws a two-point line forward from this object for lineLength, cut short at
 * the first hit, and moves the lineEnd marker to the line's end.
 */
using UnityEngine;

public class LineProjection : MonoBehaviour
{
    [SerializeField]
    private LineRenderer lineRenderer;

    [SerializeField]
    private float lineLength;

    [SerializeField]
    private Transform lineEnd;

     Vector3 endPoint;
     Transform myTransform;

    private void Awake()
    {
        myTransform = transform;
    }

    private void LateUpdate()
    {
        // -1 minus bits 8 and 9 equals ~((1<<8)|(1<<9)), so the ray hits every layer except 8 and
        // 9.
        int layersToSkip = -1 - ((1 << 9) + (1 << 8));
        endPoint = myTransform.position + (myTransform.forward * lineLength);
        RaycastHit hit;
        Ray ray = new Ray(myTransform.position, myTransform.forward);
        if (Physics.Raycast(ray, out hit, lineLength, layersToSkip))
        {
            endPoint = hit.point;
        }
        ApplyPositions(transform.position, endPoint);
    }

    void ApplyPositions(Vector3 p1, Vector3 p2)
    {
        lineRenderer.SetPosition(0, p1);
        lineRenderer.SetPosition(1, p2);
        lineEnd.position = p2;
    }
}
