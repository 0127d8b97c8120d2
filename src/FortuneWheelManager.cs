using UnityEngine;

public class FortuneWheelManager : MonoBehaviour
{
    public static FortuneWheelManager Instance;

    // The star prizes on the wheel; each spin lands on one of them.
    [SerializeField] private int[] prizes;

    void Awake()
    {
        Instance = this;
    }

    public void TurnWheelForCoins()
    {
        int prize = prizes[Random.Range(0, prizes.Length)];
        StoreManager.instance.CreditBalance("Stars", prize);
        AudioController.Play("Reward");
        Debug.Log("The wheel landed on " + prize + " stars");
    }
}
