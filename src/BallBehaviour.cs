/*
 * Drives the ball through each stroke. MakeShot releases the kinematic body and applies a force.
 * Update adds up time in motion, and once the speed stays below a threshold for two seconds
 * StopIfNeeded freezes the ball, stores the stop point and raises OnBallStopped. Shot start points
 * are kept in _safePositions, which the restart booster searches for an earlier spot. Booster
 * methods stop, speed up or move the ball, optionally waiting until timeInShot reaches an action
 * time. The arrow is shown on stop and hidden on shot, and the static noOfHits counts strokes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BallBehaviour : MonoBehaviour
{
    public enum BallType
    {
        standart = 0,
        flag,
        metal,
        ice,
        fire,
        pika,
        cheese,
        pool,
        stache,
        canada,
        british,
        german,
        brazil,
        austrailian,
        french,
        indian,
        spanish
    }

    public enum AimPointerType
    {
        arrow = 0,
        laserBlue,
        laserViolet,
        laserRed,
        laserGreen
    }

    /// <summary>
    /// Static, so every ball instance resets to the same point.
    /// </summary>
    static Vector3 startingPosition = new Vector3(0, 0.35f, 0);
    [SerializeField]
    private Vector3 chipVector;
    [SerializeField]
    private float speedBoosterPower;
    [SerializeField]
    private BallArrow ballArrow;
    public Vector3 singlePlayerPosition;

    public Transform cachedTransform;
    public Rigidbody cachedRigidbody;
    private Vector3 LastSafePosition
    {
        get
        {
            return lastSafePosition;
        }
        set
        {
            lastSafePosition = value;
        }
    }
    private bool hasRetry = false;

    [SerializeField]
    private float minShotPower;
    [SerializeField]
    private float maxShotPower;
    public AimPointerType aimPointerType;

    /// <summary>
    /// Compared with velocity.sqrMagnitude, so the speed limit is about 0.22 units per second, held
    /// for 2 seconds.
    /// </summary>
    private float lowVelocityLimit = 0.05f;
    private float lowVelocityTimer = 0f;
    private float lowVelocityTimerLimit = 2f;

    private bool stopBallBoosterIsActive = false;

    private float distanceToGround;

    [SerializeField]
    private AudioSource retrySoundFX;

    float timeInShot = 0f;

    public bool isShot
    {
        get
        {
            if (cachedRigidbody == null)
            {
                return false;
            }
            // Any nonzero velocity counts as in play, however small.
            return cachedRigidbody.velocity.sqrMagnitude > 0;
        }
    }

    public bool isOnGround
    {
        get
        {
            // The downward ray skips the Ball and GameOverTrigger layers, so the ball's own
            // collider and those triggers don't count as ground. Its range comes from
            // distanceToGround, which is 0 until Start runs.
            int layerMask = ~((1 << LayerMask.NameToLayer("Ball")) | (1 << LayerMask.NameToLayer("GameOverTrigger")));
            return Physics.Raycast(cachedTransform.position, -Vector3.up, distanceToGround, layerMask);
        }
    }

    float yRotation = 0f;

    private Vector3 lastSafePosition;
    private Quaternion lastSafeRotation;

    public static int noOfHits = 0;

    private void Awake()
    {
        _safePositions = new List<Vector3>();
        stopBallBoosterIsActive = false;
        timeInShot = 0;
        // noOfHits is static, so every ball that wakes resets the shared stroke count.
        noOfHits = 0;
    }

    private void Start()
    {
        ballArrow.ShowArrow(true);
        RepositionToStartingPoint();
        LastSafePosition = cachedTransform.position;
        // Half the collider's world height plus a 0.015 margin, so the ray reaches just below the
        // ball's bottom.
        distanceToGround = GetComponent<SphereCollider>().bounds.extents.y + 0.015f;
    }

    public void ResetBall()
    {
        RepositionToStartingPoint();
    }

    void Update()
    {
        StopIfNeeded();
        TryToStopBallWithBooster();
        if (isShot)
        {
            timeInShot += Time.deltaTime;
        }
    }

    void StopIfNeeded()
    {
        // The timer only runs while the body is non-kinematic and slow; one faster frame resets
        // it. Once the ball is frozen the kinematic check keeps it from being stopped again.
        if (!cachedRigidbody.isKinematic && cachedRigidbody.velocity.sqrMagnitude < lowVelocityLimit)
        {
            lowVelocityTimer += Time.deltaTime;
            if (lowVelocityTimer > lowVelocityTimerLimit)
            {
                StopBall();
                // StopBall raises OnBallStopped before the body is made kinematic.
                cachedRigidbody.isKinematic = true;
                stopBallBoosterIsActive = false;
                lowVelocityTimer = 0;
            }
        }
        else
        {
            lowVelocityTimer = 0f;
        }
    }

    void TryToStopBallWithBooster()
    {
        if (stopBallBoosterIsActive)
        {
            // Waits until the ball touches ground, then zeroes its velocity where it is, without
            // raising OnBallStopped.
            if (isOnGround)
            {
                stopBallBoosterIsActive = false;
                lowVelocityTimer = 0;
                StopBallByBooster(transform.position, 0f);
            }
        }
    }

    public void RetrySound()
    {
        retrySoundFX.Play();
    }

    #region boosters

    public void ActivateStopBallBooster()
    {
        // Works only on the ground: the body is frozen first, then StopBall stores the position,
        // shows the arrow and raises OnBallStopped.
        if (!isOnGround)
        {
            return;
        }
        cachedRigidbody.isKinematic = true;
        StopBall();
    }

    public void ActivateSpeedUpBooster()
    {
        SpeedUpBall();
    }

    public void ActiveRestartBooster()
    {
        // Allowed once per shot, because MakeShot clears hasRetry. The camera is re-aimed and
        // hasRetry is set even when no earlier safe spot exists and the method returns early.
        if (!hasRetry)
        {
            hasRetry = true;
            CameraManager.Instance.isOutofBounds = true;
            CameraManager.Instance.AimTowardsHole();
            // The found point only decides whether a restart happens; RestartBall uses
            // singlePlayerPosition instead.
            Vector3 lastPosition = GetLastSafePositionForRestartBooster();
            if (lastPosition == Vector3.zero)
            {
                return;
            }
            RetrySound();
            RestartBall();
        }
    }

    void RestartBall()
    {
        // Returns to where the last shot began, as set in MakeShot, and takes that stroke back off
        // noOfHits. Velocity is left unchanged.
        transform.position = singlePlayerPosition;
        noOfHits--;
    }

    void SpeedUpBall()
    {
        Handheld.Vibrate();
        // Adds speedBoosterPower along the direction of travel: velocity (3,0,4) with power 5
        // becomes (6,0,8). At rest the normalized vector is zero, so nothing changes.
        Vector3 forwardVecotor = cachedRigidbody.velocity.normalized;
        Vector3 newVelocity = cachedRigidbody.velocity + (forwardVecotor * speedBoosterPower);
        SpeedUpBallByBooster(transform.position, newVelocity, 0);
    }

    public void SpeedUpBallByBooster(Vector3 startPosition, Vector3 newVelocity, float actionTime)
    {
        // An action time of 0 applies at once; otherwise the coroutine tries again each frame
        // until timeInShot reaches that time.
        if (actionTime == 0 || timeInShot >= actionTime)
        {
            transform.position = startPosition;
            cachedRigidbody.velocity = newVelocity;
        }
        else
        {
            StartCoroutine(SpeedUpBallByBoosterInNextFrame(startPosition, newVelocity, actionTime));
        }
    }

    System.Collections.IEnumerator SpeedUpBallByBoosterInNextFrame(Vector3 startPosition, Vector3 newVelocity, float actionTime)
    {
        // Yielding 0 waits exactly one frame.
        yield return 0;
        SpeedUpBallByBooster(startPosition, newVelocity, actionTime);
    }

    public void StopBallByBooster(Vector3 stopPosition, float actionTime)
    {
        if (actionTime == 0 || timeInShot >= actionTime)
        {
            cachedRigidbody.velocity = Vector3.zero;
            cachedTransform.position = stopPosition;
        }
        else
        {
            StartCoroutine(StopBallByBoosterInNextFrame(stopPosition, actionTime));
        }
    }

    System.Collections.IEnumerator StopBallByBoosterInNextFrame(Vector3 stopPosition, float actionTime)
    {
        yield return 0;
        StopBallByBooster(stopPosition, actionTime);
    }

    #endregion

    /// <summary>
    /// Unlike the restart booster, this leaves noOfHits and hasRetry alone, and StopBall stores the
    /// new spot as the last safe position.
    /// </summary>
    public void ActiveResterfromOutofBounds()
    {
        Handheld.Vibrate();
        RetrySound();
        transform.position = singlePlayerPosition;
        CameraManager.Instance.isOutofBounds = true;
        StopBall();
    }

    void StopBall()
    {
        StopBall(cachedTransform.position);
    }

    void StopBall(Vector3 position)
    {
        // Time is reset and the position stored before the arrow is shown and listeners are
        // called, so handlers already see the stopped state.
        timeInShot = 0f;
        ResetBallPostiton(position);
        ballArrow.ShowArrow(true);
        if (OnBallStopped != null)
        {
            OnBallStopped();
        }
    }

    private List<Vector3> _safePositions;	

    /// <summary>
    /// Static events shared by all balls, each checked for null before it is invoked.
    /// </summary>
    public static System.Action OnBallStopped;
    public static System.Action OnBallShot;

    public void MakeShot(Vector3 directionVector, float shotForceValue, bool isChip)
    {
        // A second shot is ignored while the ball still has any velocity.
        if (isShot)
        {
            return;
        }
        hasRetry = false;
        timeInShot = 0f;
        singlePlayerPosition = transform.position;
        // shotForceValue maps linearly from min to max: with min 100, max 500 and 0.25, power is
        // 200. Values outside 0 to 1 are not clamped.
        float shotPower = minShotPower + (maxShotPower - minShotPower) * shotForceValue;
        cachedRigidbody.isKinematic = false;
        LastSafePosition = cachedTransform.position;
		
        // Each distinct rounded start point is stored once, in the order of the first shot taken
        // there.
        if (_safePositions.Any(r => r == LastSafePosition.Roundup(2)) == false)
        {
            _safePositions.Add(LastSafePosition.Roundup(2));
        }
		
        if (isChip)
        {
            // The direction is renormalized after adding chipVector, so chipping only tilts the
            // shot and shotPower alone sets the force.
            directionVector = directionVector + chipVector;
            directionVector = directionVector.normalized;
        }
        Vector3 shotForce = (directionVector * shotPower).Roundup(4);
        cachedRigidbody.AddForce(shotForce);
        ballArrow.ShowArrow(false);
        noOfHits++;
        if (OnBallShot != null)
        {
            OnBallShot();
        }
    }
	
    void ResetBallPostiton(Vector3 position)
    {
        cachedTransform.position = position;
        LastSafePosition = position;
    }
	
    public void RepositionToLastSafePoint()
    {
        Debug.Log("Aiming At Safe Position");
        ResetBallPostiton(LastSafePosition);
    }
	
    public void RepositionToStartingPoint()
    {
        Debug.Log("We should move to (O,O,O)");
        cachedTransform.position = startingPosition;
        LastSafePosition = startingPosition;
    }

    Vector3 GetLastSafePositionForRestartBooster()
    {
        var roundedSafePosition = LastSafePosition.Roundup(2);
        // Picks the latest stored start whose squared distance from the current rounded spot is
        // above 1. If none qualifies it returns Vector3.zero, which the caller treats as no
        // position.
        return _safePositions.LastOrDefault(r => r != roundedSafePosition && Vector3.SqrMagnitude(r - roundedSafePosition) > 1f);
    }
}
