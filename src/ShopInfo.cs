/*
 * Holds static shop catalogue lists parsed from SimpleJSON arrays, plus the id prefixes that
 * accessory buttons use to tell ball skins from aim pointers. Each Parse method replaces its list
 * with a new one holding one entry per array element, so calling it again drops earlier entries,
 * and an empty array leaves an empty list. The nested ShopElement and ShopAccessory are plain data
 * holders, separate from the MonoBehaviour classes of the same names. Their constructors choose
 * which of value, price, name and id get filled.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public static class ShopInfo
{
	public static List<ShopElement> Coins;

	public static List<ShopElement> Tokens;

	public static List<ShopElement> Converters;

    public static List<ShopAccessory> Accessories;


    public const string convertCoinsShopId = "com.gm.convert";
    /// <summary>
    /// ShopAccessory builds ids by appending a number, e.g. "com.gm.ball" + 2 gives "com.gm.ball2",
    /// and tests the prefix with Contains.
    /// </summary>
    public const string buyBallSkinShopId = "com.gm.ball";
    public const string buyAimPointerShopId = "com.gm.laser";

    public static void ParseShopInternalItems(JSONNode node)
    {
        Accessories = new List<ShopAccessory>();
        for (int i = 0; i < node.Count; i++)
        {
            // Called with true, so the JSON price goes into price and value stays 0.
            Accessories.Add(new ShopAccessory(node[i]["bundleId"], node[i]["price"].AsInt,true));
        }
    }

	public static void ParseShopExternalItemsBoosters(JSONNode node)
	{
		Tokens = new List<ShopElement>();
		for (int i = 0; i < node.Count; i++)
		{
			// amount goes into value; price stays 0.
			ShopElement tokenElem = new ShopElement(node[i]["bundleId"].Value,node[i]["amount"].AsInt);
			Tokens.Add(tokenElem);
		}
	}

	public static void ParseShopExternalItemsCoins(JSONNode node)
	{
		Coins = new List<ShopElement>();
		for (int i = 0; i < node.Count; i++)
		{
			ShopElement coinElem = new ShopElement(node[i]["bundleId"].Value,node[i]["amount"].AsInt);
			Coins.Add(coinElem);
		}
	}

	public static void ParseShopConverterItems(JSONNode node)
	{
		Converters = new List<ShopElement>();
		for (int i = 0; i < node.Count; i++)
		{
			// The int price binds to the float overload, so both amount and price are kept.
			ShopElement conversionElem = new ShopElement(node[i]["bundleId"].Value,node[i]["amount"].AsInt,node[i]["price"].AsInt);
			Converters.Add(conversionElem);
		}
	}

	public class ShopElement
	{
		public int value { get; private set; }
        public float price { get; private set; }
        public string accessoryName { get; private set; }
        public string bundleId { get; private set; }

        public ShopElement(string bundleId, int value):this(bundleId, value,false)
        {
        }

        /// <summary>
        /// valueIsPrice routes the int into price, leaving value 0, or into value, leaving price 0.
        /// </summary>
        public ShopElement(string bundleId, int value, bool valueIsPrice)
        {

            this.bundleId = bundleId;
			if (valueIsPrice)
			{
				price = value;
			}
			else
			{
				this.value = value;
			}
		}

		public ShopElement(string bundleId, int value, float price)
		{
			this.value = value;
			this.price = price;
            this.bundleId = bundleId;
        }

        /// <summary>
        /// Only name and price are set; bundleId stays null.
        /// </summary>
        public ShopElement(string accessoryName, float price)
        {
            this.accessoryName = accessoryName;
            this.price = price;
        }
    }

    /// <summary>
    /// Same shape as ShopElement; ParseShopInternalItems uses its bool constructor.
    /// </summary>
    public class ShopAccessory
    {
        public int value { get; private set; }
        public float price { get; private set; }
        public string accessoryName { get; private set; }
        public string bundleId { get; private set; }

        public ShopAccessory(string bundleId, int value) : this(bundleId, value, false)
        {
        }

        public ShopAccessory(string bundleId, int value, bool valueIsPrice)
        {

            this.bundleId = bundleId;
            if (valueIsPrice)
            {
                price = value;
            }
            else
            {
                this.value = value;
            }
        }

        public ShopAccessory(string bundleId, int value, float price)
        {
            this.value = value;
            this.price = price;
            this.bundleId = bundleId;
        }

        public ShopAccessory(string accessoryName, float price)
        {
            this.accessoryName = accessoryName;
            this.price = price;
        }
    }
}
