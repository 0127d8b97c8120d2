/*
 * Each frame, eases the camera rig toward CameraManager's current target and turns it around the
 * vertical axis by rotationValue times a speed read from player prefs, skipping the turn while the
 * Cinemachine brain is blending. The resulting yaw is copied to networkYAngle. RotateToAngle eases
 * the yaw toward a given angle the shorter way round and reports when it arrives. Start may show a
 * notice popup, depending on a prefs flag.
 */
using Cinemachine;
using UnityEngine;

public class CameraHolder : MonoBehaviour
{
    public static int RotationSettingsValue
    {
        get
        {
            return PlayerPrefs.GetInt("RotSetVal");
        }
        set
        {
            PlayerPrefs.SetInt("RotSetVal", value);
        }
    }

    [HideInInspector]
    public float rotationValue = 0f;
    [HideInInspector]
    public float networkYAngle = 0f;

    public static float rotationSpeed;

    [SerializeField]
    private float repositionSpeed;
    [SerializeField]
    private float networkRotationSpeed;

    private Transform target;
    private Vector3 startingRoataion;

    public Transform cachedTransform { get; private set; }

    public CinemachineBrain bigBrains;

    private void Awake()
    {
        cachedTransform = GetComponent<Transform>();
        startingRoataion = cachedTransform.eulerAngles;
        // Read once per Awake; GetInt returns 0 when the key is missing, and then manual turning
        // has no effect.
        rotationSpeed = RotationSettingsValue;
    }

    private void Start()
    {
        int tutOver = PlayerPrefs.GetInt("tutOver");
        if (tutOver == 1)
        {
            PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
            {
                description = "New Dynamic Camera and Auto Aim can be turned off from the game menu at the top left!",
                title = "New Update?",
                type = PopUpWindow.Type.ok
            }, delegate (PopUpWindow.Result result)
            {
                // Only a yes result moves tutOver to 3; any other result leaves it at 1.
                if (result == PopUpWindow.Result.yes)
                {
                    PlayerPrefs.SetInt("tutOver", 3);
                }
            });
        }
    }

    private void Update()
    {
        // The target is read again each frame, so CameraManager can switch it at any time.
        target = CameraManager.Instance.target;
        RepositionCamera();
        if (bigBrains.IsBlending)
        {
            return;
        }
        RotateCamera();
    }

    public void ResetCamera()
    {
        cachedTransform.eulerAngles = startingRoataion;
        networkYAngle = cachedTransform.eulerAngles.y;
    }

    void RotateCamera()
    {
        if (rotationValue == 0)
        {
            return;
        }
        Vector3 newRotation = cachedTransform.eulerAngles;
        newRotation.y += rotationSpeed * rotationValue * Time.deltaTime;
        cachedTransform.eulerAngles = newRotation;
        networkYAngle = newRotation.y;
    }

    public void RepositionCamera()
    {
        // The rig closes a share of the gap equal to repositionSpeed times deltaTime each frame:
        // speed 5 at 60 fps covers about 8%. A share above 1 is clamped and snaps the rig to the
        // target.
        cachedTransform.position = Vector3.Lerp(cachedTransform.position, target.position, repositionSpeed * Time.deltaTime);
    }

    bool SyncCameraFromNetwork(float targetedYAngle)
    {
        float currentYAngle = cachedTransform.eulerAngles.y;
        float newYAngle = 0;
        // Wrap handling: target 10 and current 350 differ by 340, so current becomes -10 and the
        // ease turns 20 degrees forward through 0.
        if (Mathf.Abs(targetedYAngle - currentYAngle) > 180)
        {
            if (targetedYAngle > currentYAngle)
            {
                currentYAngle += 360;
            }
            else
            {
                currentYAngle -= 360;
            }
        }
        newYAngle = currentYAngle + (targetedYAngle - currentYAngle) * networkRotationSpeed * Time.deltaTime;
        bool hasReachedDestination = false;
        // Within 0.1 degrees it snaps to the target and reports arrival; until then each call
        // moves only a share of the remaining angle.
        if (Mathf.Abs(targetedYAngle - newYAngle) < 0.1f)
        {
            newYAngle = targetedYAngle;
            hasReachedDestination = true;
        }
        Vector3 newRotation = cachedTransform.eulerAngles;
        newRotation.y = newYAngle;
        cachedTransform.eulerAngles = newRotation;
        return hasReachedDestination;
    }

    public bool RotateToAngle(float angle)
    {
        return SyncCameraFromNetwork(angle);
    }
}
