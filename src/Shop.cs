/*
 * Acts as the shop hub: Awake publishes Instance and seeds LastPurchase, and Start loads the
 * accessory catalogue from a Resources JSON into ShopInfo. Real-money buys and restores are passed
 * to Purchaser after a RestoreNum flag is stored. Star-priced accessory buys are applied locally
 * and announced through two static events that ShopAccessory buttons listen to.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Shop : MonoBehaviour
{
    public static Shop Instance;
    public static Purchase LastPurchase;
    public static Upgrade LastUpgrade;

    public static event Action onPurchaseWasConfirmed;
    public static event Action onAccessoriesWereChanged;

    void Awake()
    {
        Instance = this;
        LastPurchase = new Purchase(ShopElement.ElementType.none, string.Empty, 0);
    }

    void Start()
    {
        var asset = Resources.Load("DefaultJsons/AccessoriesJson") as TextAsset;
        var accessoriesJson = SimpleJSON.JSONNode.Parse(asset.text);

        ShopInfo.ParseShopInternalItems(accessoriesJson);
    }

    public void BuyConsumable(string shopId)
    {
        if (string.IsNullOrEmpty(shopId))
        {
            return;
        }
        // Purchaser.ProcessPurchase grants stars and items only while RestoreNum is 1, so the flag
        // must be stored before the purchase starts; ProcessPurchase resets it to 0 afterwards.
        PlayerPrefs.SetInt("RestoreNum",1);
        Purchaser.instance.BuyProductID(shopId);

    }

    /// <summary>
    /// Precondition: LastUpgrade must already be set, as ShopAccessory.ButtonPressed does;
    /// convertId is the id added to the owned accessories string.
    /// </summary>
    public void BuyLocalProduct(string convertId)
    {

        if (LastUpgrade.shopId.Contains(ShopInfo.buyBallSkinShopId))
        {
            UserInfo.CurrentBallSkin = LastUpgrade.accessoryNumber;
        }
        else if (LastUpgrade.shopId.Contains(ShopInfo.buyAimPointerShopId))
        {
            UserInfo.CurrentAimPointer = LastUpgrade.accessoryNumber;
        }

        UserInfo.UpdateAccesoriesString(convertId);
        // The decimal price is truncated to int, e.g. 1500.9 debits 1500.
        StoreManager.instance.DebitBalance("Stars", (int)LastUpgrade.price);

        UpdateAccessories();

        if (onPurchaseWasConfirmed != null)
            onPurchaseWasConfirmed();
    }

    public void UpdateAccessories()
    {
        if (onAccessoriesWereChanged != null)
            onAccessoriesWereChanged();
    }

    public void RestoreIAP()
    {
        // Any value other than 1 sends ProcessPurchase down its restore branch, which only sets
        // the non-consumable flags.
        PlayerPrefs.SetInt("RestoreNum", 2);
        Purchaser.instance.RestorePurchases();
    }


    public  class Purchase
    {
        public ShopElement.ElementType elementType;
        public string shopId;
        public int accessoryNumber;

        public Purchase(ShopElement.ElementType elementType, string shopId, int accessoryNumber)
        {
            this.elementType = elementType;
            this.shopId = shopId;
            this.accessoryNumber = accessoryNumber;
        }
    }

    public class Upgrade
    {
        public string shopId;
        public decimal price;
        public int accessoryNumber;

        public Upgrade(string shopId, decimal price,int accessoryNumber)
        {
            this.shopId = shopId;
            this.price = price;
            this.accessoryNumber = accessoryNumber;

        }
    }
}
