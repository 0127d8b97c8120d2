/*
 * Spends boosters from an in-game button. TriggerBooster first checks the StoreManager balance,
 * unless the infiniteBoosters pref is 1. With no boosters it shows an info popup, and a second
 * later ToStore closes it and opens the store for the current mode. Otherwise it flips isSelected
 * and acts on boosterType, debiting one booster per use for speed boost and stop ball, and for
 * restart only after at least one hit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InGameBoosterButton : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector; a value outside the four handled cases toggles isSelected and does
    /// nothing else.
    /// </summary>
    public BoostersInfo.BoosterType boosterType;

    [SerializeField]
    HitButton hitButton;

    bool isSelected;

    void Awake()
    {
        SetSelectedState(false);
    }

    public void TriggerBooster()
    {
        // A balance of 0 or less blocks use, unless the infiniteBoosters pref holds exactly 1.
        if (StoreManager.instance.Boosters <= 0 && PlayerPrefs.GetInt("infiniteBoosters") != 1)
        {
            PopUpWindow.Info info = new PopUpWindow.Info
            {
                description = "One Second While We load the Store",
                title = "Out of Boosters",
                type = PopUpWindow.Type.none,
            };

            PopUpsManger.Instance.ShowPopUp(info, result =>
            {
                
            });

            // Invoke finds ToStore by its string name, so renaming that method stops the store
            // from opening, with no compile error.
            Invoke("ToStore", 1f);
            return;
        }

        SetSelectedState(!isSelected);


        switch (boosterType)
        {
            case BoostersInfo.BoosterType.chipBall:
                // The chip ball path debits nothing here.
                hitButton.SetChipActive();
                break;
            case BoostersInfo.BoosterType.restart:
                // Restart needs at least one shot taken. With noOfHits at 0 nothing is debited or
                // reset, though isSelected was still flipped above.
                if (BallBehaviour.noOfHits >= 1)
                {
                    StoreManager.instance.DebitBalance("Boosters", 1);
                    BallsManager.MyBall.ActiveRestartBooster();
                    AudioController.Play("Retry");
                }
                break;
            case BoostersInfo.BoosterType.speedBoost:
                StoreManager.instance.DebitBalance("Boosters", 1);
                BallsManager.MyBall.ActivateSpeedUpBooster();
                break;
            case BoostersInfo.BoosterType.stopBall:

                StoreManager.instance.DebitBalance("Boosters", 1);
                BallsManager.MyBall.ActivateStopBallBooster();
            
                break;
        }

    }

    void ToStore()
    {
        PopUpsManger.Instance.HidePopUp();

        // Modes other than these three only hide the popup.
        if (MatchInfo.LastModeType == MatchInfo.ModeType.SinglePlayer)
        {
            GUIControl.Instance.CallShop();
        }else if (MatchInfo.LastModeType == MatchInfo.ModeType.ThreeStars)
        {
            ThreeStarControlScript.Instance.CallStore();
        }else  if (MatchInfo.LastModeType == MatchInfo.ModeType.HoleInOne)
        {
            HNOUIControlScript.Instance.CallStore();
        }
    }

    void SetSelectedState(bool state)
    {
        isSelected = state;
    }
}
