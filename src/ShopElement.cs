/*
 * A shop button that either starts a real-money store purchase or trades stars for lives or
 * boosters. For the store kinds it records Shop.LastPurchase and hands the shopId to
 * Shop.BuyConsumable. For convertCoins the shopId picks a fixed star cost and reward, and the
 * balance is checked before anything is debited. Each success shows a popup after refreshing the
 * active scene's UI text, and a shortfall shows the low-stars popup instead.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopElement : MonoBehaviour
{
    /// <summary>
    /// none does nothing when pressed; buyStars, buyTokens and buyLives all take the store path;
    /// convertCoins takes the star exchange path.
    /// </summary>
    public enum ElementType
    {
        none,
        buyStars,
        buyTokens,
        buyLives,
        convertCoins
    }

    public ElementType elementType;
    public string shopId;

    private string accessoryName;

    public void ButtonPressed()
    {
        if ((elementType == ElementType.buyStars || elementType == ElementType.buyTokens || elementType == ElementType.buyLives))
        {
            AudioController.Play("Button");
            // accessoryNumber is 0 because store products carry no accessory.
            Shop.LastPurchase = new Shop.Purchase(elementType, shopId, 0);

            Shop.Instance.BuyConsumable(shopId);
           

        }
        else if (elementType == ElementType.convertCoins)
        {
            // Costs are checked with >=, so a balance of exactly 500 buys the refill and leaves 0
            // stars. A shopId matching none of these branches does nothing.
            if (shopId == "refillStars")
            {
                if (StoreManager.instance.Stars >= 500)
                {
                    StoreManager.instance.DebitBalance("Stars", 500);
                    LivesManager.Instance.refillAllLives();
                    ShowPopUp("Lives Added!", "You Now Have A Full Tank of Live. Play On!");
                    AudioController.Play("Exchange");
                }
                else
                    GoToStars();
            }
            else if (shopId == "2hourslives")
            {
                if (StoreManager.instance.Stars >= 1000)
                {
                    StoreManager.instance.DebitBalance("Stars", 1000);
                    LivesManager.Instance.getUnlimitedLives();
                    ShowPopUp("Lives Added!", "You Now Have 2 Hours of Unlimited Lives. Play On!");
                    AudioController.Play("Exchange");
                }
                else
                    GoToStars();
            }
            else if (shopId == "10Boosters")
            {
                if (StoreManager.instance.Stars >= 500)
                {
                    // Boosters are credited before stars are debited; both happen only after the
                    // balance check passed.
                    StoreManager.instance.CreditBalance("Boosters", 10);
                    StoreManager.instance.DebitBalance("Stars", 500);
                    ShowPopUp("Boosters!", "You Just Received 10 Free Boosters");
                    AudioController.Play("Exchange");
                }
                else
                    GoToStars();
            }
            else if (shopId == "25Boosters")
            {
                if (StoreManager.instance.Stars >= 1000)
                {
                    StoreManager.instance.CreditBalance("Boosters", 25);
                    StoreManager.instance.DebitBalance("Stars", 1000);
                    ShowPopUp("Boosters!", "You Just Received 25 Free Boosters");
                    AudioController.Play("Exchange");
                }
                else
                    GoToStars();
            }
            else if (shopId == "InfiniteBoosters")
            {
                if (StoreManager.instance.Stars >= 10000)
                {
                    StoreManager.instance.DebitBalance("Stars", 10000);
                    // Infinite boosters are kept only as a PlayerPrefs flag, the same key
                    // Purchaser sets for the starpack6 product.
                    PlayerPrefs.SetInt("infiniteBoosters", 1);
                    ShowPopUp("Power Player!", "You Now Have Infinite Boosters");
                    AudioController.Play("Exchange");
                }
                else
                    GoToStars();
            }
            else if (shopId == "InfiniteLives")
            {
                if (StoreManager.instance.Stars >= 10000)
                {
                    StoreManager.instance.DebitBalance("Stars", 10000);
                    LivesManager.Instance.getInfiniteLives();
                    ShowPopUp("Infinite Lives!", "Never Run Out Again!!");
                }
                else
                    GoToStars();
            }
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
            // The star tab opens only if the popup reports Result.yes.
            if(result == PopUpWindow.Result.yes)
            {
                TabManagement.instance.starButton();
            }
        });
    }

    private void ShowPopUp(string title, string body)
    {
        UpdateText();
        PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
        {
            description = body,
            title = title,
            type = PopUpWindow.Type.ok
        }, result =>
        {

        });
    }

    private void UpdateText()
    {
        // Map1 to Map4 share one canvas script; other scenes get no refresh.
        switch (SceneManager.GetActiveScene().name)
        {

            case "MainMenu":
                GUIMainMenu.Instance.UpdateText();
                break;
            case "Map1":
            case "Map2":
            case "Map3":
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
}
