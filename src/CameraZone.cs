/*
 * Watches this zone's trigger for an object tagged ball and reports to a parent by
 * SendMessageUpwards, where CameraZoneController switches cameras. Entry counts only when the
 * ball's squared speed is at least EnterZoneSpeedMinThreshold. While the ball is inside, squared
 * speed below StayZoneSpeedMinThreshold for longer than MinSpeedTimeThreshold seconds re-aims
 * through CameraManager, reports an exit and turns the follow camera off. Leaving the trigger also
 * reports an exit.
 */
using UnityEngine;

public class CameraZone : MonoBehaviour
{
    public Transform ZoneCollidersRoot;

    public Transform ZoneCamerasRoot;

    public float EnterZoneSpeedMinThreshold = 3f;

    public float StayZoneSpeedMinThreshold = 1f;

    public float MinSpeedTimeThreshold = 1f;

    private float m_ThresholdStartTime;
    private bool m_ThresholdTimerRunning;
    private float m_ElapsedTime = -1;

    /// <summary>
    /// Set on a fast enough entry and cleared on exit or after a long slow stretch. OnTriggerStay
    /// does nothing while it is null.
    /// </summary>
    private Rigidbody m_CurrentBallRB;

    private void Awake()
    {
        HookUpComponents();
    }

    private void HookUpComponents()
    {
        // Falls back to children named ZoneColliders and ZoneCameras when these are not assigned.
        if (ZoneCollidersRoot == null)
        {
            ZoneCollidersRoot = transform.Find("ZoneColliders");
        }

        if (ZoneCamerasRoot == null)
        {
            ZoneCamerasRoot = transform.Find("ZoneCameras");
        }
    }

    void OnTriggerEnter(Collider ball)
    {
        if (!ball.tag.Equals("ball"))
        {
            return;
        }

        if (m_CurrentBallRB == null)
        {
            m_CurrentBallRB = ball.GetComponent<Rigidbody>();
        }

        // The thresholds are compared with sqrMagnitude, so the default of 3 means a speed of
        // about 1.73.
        if (m_CurrentBallRB.velocity.sqrMagnitude < EnterZoneSpeedMinThreshold)
        {
            // Clearing the reference makes OnTriggerStay ignore a ball that entered too slowly.
            m_CurrentBallRB = null;
            return;
        }


        // Send Message Upward Rather than carry refernce to CameraZoneController
        gameObject.SendMessageUpwards("EnteredZone", this);
    }

    void OnTriggerStay(Collider ball)
    {
        if (!ball.tag.Equals("ball"))
        {
            return;
        }

        if (m_CurrentBallRB == null)
        {
            return;
        }

        if (m_CurrentBallRB.velocity.sqrMagnitude < StayZoneSpeedMinThreshold)
        {
            if (m_ThresholdTimerRunning)
            {
                // The timer starts on the first slow frame and stops whenever speed rises again,
                // so only a continuous slow stretch counts.
                float elapsedTime = Time.time - m_ThresholdStartTime;
                if (elapsedTime > MinSpeedTimeThreshold)
                {
                    CameraManager.Instance.AimTowardsHole();
                    gameObject.SendMessageUpwards("ExitedZone", this);
                    //Disable follow camera incase EXIT Zone message is not received
                    gameObject.SendMessageUpwards("EnableFollowCam", false);
                    m_CurrentBallRB = null;
                }
            } else
            {
                m_ThresholdStartTime = Time.time;
                m_ThresholdTimerRunning = true;
            }

        } else
        {
            m_ThresholdTimerRunning = false;
        }

        
    }


    void OnTriggerExit(Collider ball)
    {
        if (!ball.tag.Equals("ball"))
        {
            return;
        }

        m_CurrentBallRB = null;
        gameObject.SendMessageUpwards("ExitedZone", this);

    }

    public void EnableZoneCameras()
    {
        ZoneCamerasRoot.gameObject.SetActive(true);
    }

    public void DisableZoneCameras()
    {
        ZoneCamerasRoot.gameObject.SetActive(false);
    }
}
