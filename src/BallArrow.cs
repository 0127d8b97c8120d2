/*
 * Shows the aim arrow that matches the ball's pointer type, and every LateUpdate places it beside
 * the ball, turned to the camera's yaw. BallBehaviour toggles it through ShowArrow, and Update
 * also hides it whenever the ball is moving.
 */
using UnityEngine;
using System.Collections;

public class BallArrow : MonoBehaviour
{
    [SerializeField]
    private GameObject[] arrowTypesObjects;
    [SerializeField]
    private BallBehaviour ball;
    [SerializeField]
    private Vector3 defaultPosition = new Vector3(0f, 0.21f, -0.64f);

    private Transform myTransform;

    private void Awake()
    {
        myTransform = GetComponent<Transform>();
    }

    private void LateUpdate()
    {
        RotateByCamera();
    }

    public void ShowArrow(bool shouldShow)
    {
        if (ball == null)
        {
            return;
        }
        if (shouldShow)
        {
            // Showing waits 0.4 seconds in a coroutine, while hiding happens at once.
            StartCoroutine(ArrowShow());
        }
        else
        {
            // The arrow index is the AimPointerType cast to int, so arrowTypesObjects needs one
            // entry per pointer type, in enum order.
            arrowTypesObjects[(int)ball.aimPointerType].SetActive(shouldShow);
        }
        
    }

    IEnumerator ArrowShow()
    {
        yield return new WaitForSeconds(0.4f);
        arrowTypesObjects[(int)ball.aimPointerType].SetActive(true);
    }

    private void Update()
    {
        if (ball.isShot)
        {
            arrowTypesObjects[(int)ball.aimPointerType].SetActive(false);
        }
    }

    private void RotateByCamera()
    {
        if(ball == null)
        {
            return;
        }
        Vector3 resultPosition;
        resultPosition = new Vector3(0f, defaultPosition.y, 0f);
        myTransform.position = resultPosition;
        myTransform.eulerAngles = new Vector3(270f, CameraManager.Instance.yAngle, 0f);
        // The arrow keeps the default height and sits -defaultPosition.z times lookDirection from
        // the ball; with the default z of -0.64 that is 0.64 times lookDirection. The position set
        // above only matters for the rotation step, because it is overwritten next.
        resultPosition += ball.cachedTransform.position + CameraManager.Instance.lookDirection * (defaultPosition.z * -1f);
        myTransform.position = resultPosition;
    }
}
