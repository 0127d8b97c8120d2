using Tapdaq;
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

    // The wheel's button: a rewarded video spins it (AdZone "wheelspin"), else the sorry popup and a new load.
    public void SpinWheel()
    {
        AudioController.Play("Button");

        if (AdManager.IsRewardedVideoReady("newrewarded"))
        {
            PlayerPrefs.SetString("AdZone", "wheelspin");
            AdManager.ShowRewardVideo("newrewarded");
        }
        else
        {
            AdManager.LoadRewardedVideo("newrewarded");
            PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
            {
                description = "There are no rewarded videos at this time. Please try again soon.",
                title = "Sorry, No Videos!",
                type = PopUpWindow.Type.ok
            }, result => { });
        }
    }

    public void TurnWheelForCoins()
    {
        int prize = prizes[Random.Range(0, prizes.Length)];
        StoreManager.instance.CreditBalance("Stars", prize);
        GUIMainMenu.Instance.UpdateText();
        AudioController.Play("Reward");
        Debug.Log("The wheel landed on " + prize + " stars");
    }
}
