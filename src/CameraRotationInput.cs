/*
 * Turns a horizontal mouse or single-touch drag into a signed rotation value in the range -1 to 1.
 * The value is kept in a static field that CameraManager reads every frame.
 */
using UnityEngine;

public class CameraRotationInput : GameInputController {

    Vector2 firstTouchPosition;
    float maxSqrDistance;

    static float rotationValue;
    public static float RotationValue {
        get { return rotationValue; }
    }

    public void Awake() {
        rotationValue = 0;
        // The squared-distance math reaches full rotation at a drag of 30% of screen width. For
        // example, on a 1000 px screen a 150 px drag gives 22500/90000 = 0.25.
        maxSqrDistance = Screen.width * 0.3f;
        maxSqrDistance *= maxSqrDistance;
    }

    public override void ControllerUpdate() {
        
        // A second finger cancels rotation.
        if (Input.touchCount > 1) {
            rotationValue = 0;
            return;
        }

        if (Input.GetMouseButtonDown(0)) {
            rotationValue = 0;
            firstTouchPosition = Input.mousePosition;
            return;
        }

        if (Input.GetMouseButton(0)) {
            Vector2 touchPos = Input.mousePosition;
            float distanceFromStart = Mathf.Abs(firstTouchPosition.x - touchPos.x);
            distanceFromStart *= distanceFromStart;
            rotationValue = distanceFromStart / maxSqrDistance;
            if (rotationValue > 1) {
                rotationValue = 1;
            }
            if (touchPos.x < firstTouchPosition.x) {
                rotationValue *= -1;
            }
        }
        else {
            rotationValue = 0;
        }
    }
}
