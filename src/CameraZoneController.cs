/*
 * Switches between the aim, follow and zone cameras during a shot. On a shot it moves the follow
 * camera onto the aim camera's pose and enables the follow group; on a stop it disables the group.
 * Child CameraZone objects send EnteredZone and ExitedZone upward to the object overloads. These
 * do nothing when CinemaVal is 2; otherwise they make that zone the only active one and re-aim
 * through CameraManager. Editor gizmo colors for each zone's colliders come from ZoneGizmoColors.
 */
using Cinemachine;
using UnityEngine;

public class CameraZoneController : MonoBehaviour {
    [SerializeField]
    private GameObject m_FollowCameraGroup;
    [SerializeField]
    private CinemachineVirtualCameraBase m_FollowCamera;
    [SerializeField]
    private CameraZone m_ActiveZone;
    [SerializeField]
    private GameObject m_AimCamera;
    bool camOnOff;

    private void Awake() {
        HookUpComponents();
    }

    private void Start() {
        // CinemaVal defaults to 1, and only a stored 2 sets camOnOff, which makes the zone
        // messages be ignored.
        int cinemaValue = PlayerPrefs.GetInt("CinemaVal", 1);
        if (cinemaValue == 2) {
            camOnOff = true;
        }
    }


    public Color[] ZoneGizmoColors;

    public CameraZone ActiveZone {
        get { return m_ActiveZone; }
        set { m_ActiveZone = value; }
    }

    private void OnEnable() {
        AllZonesOff();
        BallBehaviour.OnBallStopped += OnBallStopped;
        BallBehaviour.OnBallShot += OnBallWasShot;
    }

    private void OnDisable() {
        BallBehaviour.OnBallStopped -= OnBallStopped;
        BallBehaviour.OnBallShot -= OnBallWasShot;
    }

    private void HookUpComponents() {
        if (m_FollowCameraGroup == null) {
            // m_FollowCamera is looked up only here, when the group itself is unassigned and is
            // found by child name.
            m_FollowCameraGroup = gameObject.transform.Find("FollowCameraGroup").gameObject;
            m_FollowCamera = m_FollowCameraGroup.GetComponentInChildren<CinemachineVirtualCameraBase>();
        }

        if (m_AimCamera == null) {
            // The aim camera is the CinemachineVirtualCamera under the scene's CameraHolder.
            CameraHolder camera = GameObject.FindObjectOfType<CameraHolder>();

            if (camera != null) {
                CinemachineVirtualCamera cinemachineVirtualCamera = camera.gameObject.GetComponentInChildren<CinemachineVirtualCamera>();
                m_AimCamera = cinemachineVirtualCamera.gameObject;
            }
        }
    }

    private void OnBallWasShot() {
        // Copying the pose makes the follow camera start exactly where the aim camera was.
        m_FollowCamera.transform.position = m_AimCamera.transform.position;
        m_FollowCamera.transform.rotation = m_AimCamera.transform.rotation;

        m_FollowCameraGroup.gameObject.SetActive(true);

    }

    private void OnBallStopped() {
        m_FollowCameraGroup.gameObject.SetActive(false);
    }

    /// <summary>
    /// SendMessageUpwards delivers the CameraZone as an object, and this overload casts it to call
    /// the typed one.
    /// </summary>
    public void EnteredZone(object zone) {
        if (camOnOff) {
            return;
        }
        EnteredZone((CameraZone)zone);
    }

    public void EnteredZone(CameraZone zone) {
        // Broadcasting first disables the cameras of every zone under this object, so only the new
        // zone's cameras stay on.
        AllZonesOff();

        m_ActiveZone = zone;
        CameraManager.Instance.AimTowardsHole();
        m_ActiveZone.EnableZoneCameras();
    }

    public void ExitedZone(object zone) {
        if (camOnOff) {
            return;
        }
        ExitedZone((CameraZone)zone);
    }

    public void ExitedZone(CameraZone zone) {
        // An exit from any zone other than the active one is ignored, so a late exit from the
        // previous zone cannot switch off the new one.
        if (m_ActiveZone == zone) {
            Debug.Log("We are leaving the zone");
            CameraManager.Instance.AimTowardsHole();
            zone.DisableZoneCameras();
            m_ActiveZone = null;
        }
    }

    /// <summary>
    /// CameraZone sends this with false after a long slow stretch.
    /// </summary>
    private void EnableFollowCam(bool isEnabled) {
        m_FollowCameraGroup.gameObject.SetActive(isEnabled);
    }

    private void AllZonesOff() {
        BroadcastMessage("DisableZoneCameras");
    }

    private void OnDrawGizmos() {
        UpdateZoneColors();
    }

    private void UpdateZoneColors() {
        if (!Application.isEditor) {
            return;
        }

        CameraZone[] zones = GetComponentsInChildren<CameraZone>();

        Color gizmoColor = Color.blue;

        for (int i = 0; i < zones.Length; i++) {
            // Zones past the end of the color array reuse the last color set, or blue if the array
            // is empty.
            if (i < ZoneGizmoColors.Length) {
                gizmoColor = ZoneGizmoColors[i];
            }

            CameraZoneCollider[] zoneColliders = zones[i].GetComponentsInChildren<CameraZoneCollider>();
            foreach (CameraZoneCollider collider in zoneColliders) {
                collider.GizmoColor = gizmoColor;
            }
        }
    }
}
