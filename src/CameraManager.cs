/*
 * Turns the aim camera around the player's ball through the CameraHolder on the same object. Each
 * frame it first waits for the holder to turn back to the angle read at Start, and then passes on
 * the drag value from CameraRotationInput as the rotation. BallBehaviour events feed it: a shot
 * saves the holder's rotation and clears the out-of-bounds flag, and a stop re-aims. Awake sets
 * the static Instance, which the zone classes use to call AimTowardsHole.
 */
using Cinemachine;
using UnityEngine;

public class CameraManager : MonoBehaviour {

    CameraHolder cameraHolder;
    float lastSentAngle;
    private bool autoAimControl;
    private bool shouldRotateToMyLastAngle = true;
    public bool isOutofBounds = false;
    public bool pointAtHole = true;
    public GameObject pointAtObject;

    private Quaternion rotationAtShot;

    public Vector3 lookDirection {
        get {
            // This is the holder's backward axis. AimTowardsHole turns the holder to face away
            // from the target, so this vector points from the camera toward the hole, and
            // HitButton uses it as the shot direction.
            return cameraHolder.cachedTransform.forward * -1;
        }
    }

    public float yAngle {
        get {
            return cameraHolder.cachedTransform.eulerAngles.y;
        }
    }

    public Transform target {
        get {
            return BallsManager.MyBall.cachedTransform;
        }
    }

    private void Awake() {
        Instance = this;
        cameraHolder = GetComponent<CameraHolder>();
    }

    // Use this for initialization
    void Start() {
        lastSentAngle = yAngle;
        // AutoAimVal defaults to 1, so auto-aim stays on unless a different value was stored.
        int autoAimValue = PlayerPrefs.GetInt("AutoAimVal", 1);
        if (autoAimValue == 1) {
            autoAimControl = true;
        }
        else {
            autoAimControl = false;
        }
    }

    // Update is called once per frame
    void Update() {
        // The || short-circuits, so RotateToAngle is called only while the flag is still set. The
        // flag is cleared on the first frame it returns true, and rotation input applies from then
        // on.
        if (!shouldRotateToMyLastAngle || cameraHolder.RotateToAngle(lastSentAngle)) {
            shouldRotateToMyLastAngle = false;
            cameraHolder.rotationValue = CameraRotationInput.RotationValue;
        }
    }

    void OnEnable() {
        BallBehaviour.OnBallStopped += OnBallStopped;
        BallBehaviour.OnBallShot += OnBallShot;
    }

    void OnDisable() {
        BallBehaviour.OnBallStopped -= OnBallStopped;
        BallBehaviour.OnBallShot -= OnBallShot;
    }

    void OnBallShot() {
        isOutofBounds = false;
        rotationAtShot = this.cameraHolder.transform.rotation;
    }

    void OnBallStopped() {
        AimTowardsHole();
    }

    public void AimTowardsHole() {
        if(isOutofBounds) {
            Debug.Log("We are pointing at old location");
            // Restores the rotation saved in OnBallShot, so after an out-of-bounds shot the view
            // goes back to how that shot was aimed.
            this.cameraHolder.transform.rotation = rotationAtShot;
            return;
        }

        // No re-aim happens while BallBehaviour.noOfHits is 0.
        if (BallBehaviour.noOfHits == 0) {
            return;
        }


        if (pointAtHole) {
            if (!autoAimControl) {
                return;
            }
            var hole = GameObject.FindObjectOfType<TriggerControl>();

            if (hole == null) {
                return;
            }



            Vector3 lookDirectionWithoutYValue = this.transform.position - hole.transform.position;
            // Zeroing y keeps the camera level, so only its yaw changes.
            lookDirectionWithoutYValue.y = 0;
            this.cameraHolder.transform.rotation = Quaternion.LookRotation(lookDirectionWithoutYValue, Vector3.up);


        } else {
            Vector3 lookDirectionWithoutYValue = this.transform.position - pointAtObject.transform.position;
            lookDirectionWithoutYValue.y = 0;
            this.cameraHolder.transform.rotation = Quaternion.LookRotation(lookDirectionWithoutYValue, Vector3.up);
        }

        
        
    }

    public static CameraManager Instance;
}
