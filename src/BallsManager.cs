/*
 * Creates the player's ball from the prefab that matches the saved skin, sets the saved aim
 * pointer type and exposes the ball through the static MyBall and GetBall. This happens in Awake,
 * so the ball exists by the time Start methods run.
 */
using UnityEngine;

public class BallsManager : MonoBehaviour {

    [System.Serializable]
    private class BallToLoad
    {
        public BallBehaviour.BallType ballType;
        public GameObject ballPrefab;
    }

    [SerializeField]
    private BallToLoad[] ballsToLoad;
    [SerializeField]
    private BallBehaviour myBall;
    public static BallBehaviour MyBall;

    private void Awake()
    {
        CreateMyBall();
    }

    private void Start()
    {
        TurnWasChanged();
    }
    void CreateMyBall()
    {
        // The saved ints are cast straight to the enums, so they must follow the enum order.
        myBall = Instantiate(GetBallByType((BallBehaviour.BallType)UserInfo.CurrentBallSkin)).GetComponent<BallBehaviour>();
        myBall.aimPointerType = (BallBehaviour.AimPointerType)UserInfo.CurrentAimPointer;
        MyBall = myBall;
    }

    GameObject GetBallByType(BallBehaviour.BallType bType)
    {
        for (int i = 0; i < ballsToLoad.Length; i++)
        {
            if (bType == ballsToLoad[i].ballType)
            {
                return ballsToLoad[i].ballPrefab;
            }
        }
        // An unknown skin falls back to the first entry; an empty array would throw here.
        return ballsToLoad[0].ballPrefab;
    }

    void TurnWasChanged()
    {
        myBall.gameObject.SetActive(true);
    }

    public static BallBehaviour GetBall()
    {
        return MyBall;
    }
}
