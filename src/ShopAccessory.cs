/*
 * One shop button for a ball skin or aim-pointer accessory, showing whether it is unbought, owned
 * or in use and acting on a press. While enabled it listens to Shop's two static events and
 * recomputes its state from UserInfo's comma-separated owned list and the current skin and pointer
 * numbers. A press on an unbought item stores Shop.LastUpgrade and spends stars through
 * Shop.BuyLocalProduct. A press on an owned or used item equips or unequips it and raises Shop's
 * change event, so every enabled button refreshes.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

public class ShopAccessory : MonoBehaviour
{
    public string shopId;

    [SerializeField]
    private int accessoryNumber;

    [SerializeField]
    private Text useText;
    [SerializeField]
    private GameObject ownedCheck;
    [SerializeField]
    private int Price;
    /// <summary>
    /// Decimal copy of Price, filled in Start and compared with StoreManager.instance.Stars when
    /// buying.
    /// </summary>
    private decimal elementPrice;

    private string accessoryName;
    private AccessotyState accessoryState;

    const string usedAccesoryString = "Use?";
    const string inUseAccesoryString = "In Use";

    void Start()
    {
       elementPrice = (decimal)Price;
    }

    void OnEnable()
    {
        // Refreshes once right away, because the events only fire on later changes; OnDisable
        // removes the subscriptions so hidden buttons stop reacting.
        UpdateInterectableState();

        Shop.onPurchaseWasConfirmed += UpdateInterectableState;
        Shop.onAccessoriesWereChanged += UpdateInterectableState;
    }

    private void UpdateInterectableState()
    {
        // Split then Contains matches whole entries only, so "com.gm.ball1" is not taken as owned
        // when only "com.gm.ball12" is listed.
        if (UserInfo.AccessoriesString.Split(',').Contains(shopId))
        {
            // Owned ids without the ball prefix are treated as aim pointers in the else branch.
            if (shopId.Contains(ShopInfo.buyBallSkinShopId))
            {
                
                // In use when the id equals prefix plus the current number, e.g. CurrentBallSkin 3
                // matches "com.gm.ball3".
                if (shopId.Equals(ShopInfo.buyBallSkinShopId + UserInfo.CurrentBallSkin))
                {
                    SetAccesoryState(AccessotyState.used);
                }
                else
                {
                    SetAccesoryState(AccessotyState.owned);
                }
            }
            else
            {
                if (shopId.Equals(ShopInfo.buyAimPointerShopId + UserInfo.CurrentAimPointer))
                {
                    SetAccesoryState(AccessotyState.used);
                }
                else
                {
                    SetAccesoryState(AccessotyState.owned);
                }
            }
        }
        else
        {
            SetAccesoryState(AccessotyState.notBought);
        }
    }

    private void SetAccesoryState(AccessotyState state)
    {
        accessoryState = state;

        if (state == AccessotyState.owned)
        {
            useText.text = usedAccesoryString;
            ownedCheck.SetActive(true);
        }
        else if (state == AccessotyState.notBought)
        {
            // Unbought items show their star price, e.g. "250 Stars".
            useText.text = Price.ToString()+ " Stars";
            ownedCheck.SetActive(false);
        }
        else if (state == AccessotyState.used)
        {
            useText.text = inUseAccesoryString;
            ownedCheck.SetActive(true);
        }
    }

    public void ButtonPressed()
    {
        switch (accessoryState)
        {
            case AccessotyState.notBought:
                // LastUpgrade is stored before the balance check because BuyLocalProduct reads the
                // price and accessory number from it.
                Shop.LastUpgrade = new Shop.Upgrade(shopId, elementPrice, accessoryNumber);
                if (StoreManager.instance.Stars >= elementPrice)
                {
                    Debug.Log("Granting " + shopId);

                    // The PlayFab grant is attempted only when logged in; the local purchase below
                    // happens either way.
                    if (PlayFabClientAPI.IsClientLoggedIn())
                    {
                        PlayfabServerManager.Instance.GrantItem(shopId);
                    }

                    Shop.Instance.BuyLocalProduct(shopId);
                    AudioController.Play("Exchange");
                    LootsieTrigger(shopId);
                }
                else
                    GoToStars();

                // Refreshes the active scene's UI text after the star balance may have changed.
                UpdateText();

                break;
            case AccessotyState.owned:
                print("button pressed2");

                    if (shopId.Contains(ShopInfo.buyBallSkinShopId))
                    {
                        UserInfo.CurrentBallSkin = accessoryNumber;
                    }
                    else if (shopId.Contains(ShopInfo.buyAimPointerShopId))
                    {
                        UserInfo.CurrentAimPointer = accessoryNumber;
                    }

                    Shop.Instance.UpdateAccessories();
                break;
            // Pressing the item in use unequips it by resetting the current number to 0.
            case AccessotyState.used:
                    print("button pressed3");

                    if (shopId.Contains(ShopInfo.buyBallSkinShopId))
                    {
                        UserInfo.CurrentBallSkin = 0;
                    }
                    else if (shopId.Contains(ShopInfo.buyAimPointerShopId))
                    {
                        UserInfo.CurrentAimPointer = 0;
                    }
                    AudioController.Play("Exchange");
                    Shop.Instance.UpdateAccessories();
                break;
        }
    }

    private void GoToStars()
    {
        PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
        {
            description = "Not Enough Stars. Let's Grab Some Stars and Get Back in the action",
            title = "Low On Stars?",
            type = PopUpWindow.Type.ok
        }, result =>
        {
            // The star tab opens only when the popup reports Result.yes.
            if (result == PopUpWindow.Result.yes)
            {
                TabManagement.instance.starButton();
            }
        });
    }

    public void SetActive(bool state)
    {
        gameObject.SetActive(state);
    }

    /// <summary>
    /// Map1 to Map4 share one canvas script; scenes not listed get no refresh.
    /// </summary>
    private void UpdateText()
    {
        switch (SceneManager.GetActiveScene().name)
        {

            case "MainMenu":
                GUIMainMenu.Instance.UpdateText();
                break;
            case "Map1":
                MapCanvasScript.Instance.UpdateText();
                break;
            case "Map2":
                MapCanvasScript.Instance.UpdateText();
                break;
            case "Map3":
                MapCanvasScript.Instance.UpdateText();
                break;
            case "Map4":
                MapCanvasScript.Instance.UpdateText();
                break;
            case "GamePlay":
                GUIControl.Instance.UpdateText();
                break;
            case "HNO_Challenge":
                HNOUIControlScript.Instance.UpdateText();
                break;
            case "3Star_Challenge":
                ThreeStarControlScript.Instance.UpdateText();
                break;
        }
    }

    private void ShowPopUp(string title, string body)
    {
        UpdateText();
        // The body is wrapped into a sentence, e.g. "Ball" becomes "Your New Ball will be ready on
        // the next level you play!".
        PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
        {
            description = "Your New "+body+" will be ready on the next level you play!",
            title = title,
            type = PopUpWindow.Type.ok
        }, result =>
        {

        });
    }

    void OnDisable()
    {
        Shop.onPurchaseWasConfirmed -= UpdateInterectableState;
        Shop.onAccessoriesWereChanged -= UpdateInterectableState;
    }

    void LootsieTrigger(string product)
    {
        // Matched by substring, so ids under the "com.gm.ball" and "com.gm.laser" prefixes land in
        // these branches; any other id shows no popup and logs no event.
        if (product.Contains("ball"))
        {
            ShowPopUp("New Ball", "Ball");
            Analytics.CustomEvent("BoughtBall",new Dictionary<string,object>
            {
                ["Type"] = product
            });
        }
        else if (product.Contains("laser"))
        {
            ShowPopUp("New Laser", "Laser");
            Analytics.CustomEvent("BoughtLaser", new Dictionary<string, object>
            {
                ["Type"] = product
            });
        }
    }

    public enum AccessotyState
    {
        notBought,
        owned,
        used
    }
}
