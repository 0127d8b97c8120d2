/*
 * Static access to locally saved player settings: the equipped ball skin and aim pointer, the
 * owned-accessories list, the user name, and a lazily created PlayerData. The skin and pointer
 * getters write 0 to PlayerPrefs when their key is missing. Accessories are cached in memory after
 * the first read, and each set of them also writes to PlayerPrefs.
 */
using UnityEngine;

public static class UserInfo
{
    /// <summary>
    /// Prefix for the skin and pointer keys only; if it changes, previously saved values are no
    /// longer found and those getters fall back to 0.
    /// </summary>
    private const string prefsVersion = "v1";
    private static string prefsBallSkinKey = prefsVersion + "ballskin";
    private static string prefsAimPointerKey = prefsVersion + "aimpointer";
    private static string prefsAccessoriesString = "accessoriesString";
    private static PlayerData playerData;
    private static string accessoriesString;

    public static string ID { get; set; }

    public static PlayerData PlayerData
    {
        get
        {
            // Created on first access, so this getter never returns null.
            if (playerData == null)
            {
                playerData = new PlayerData();
            }

            return playerData;
        }
        private set
        {
            playerData = value;
        }
    }

    public static string AccessoriesString
    {
        get
        {
            // An empty cache is refilled from PlayerPrefs if a value was saved; otherwise it
            // becomes the two shop ids, each followed by 0. That default is not saved until the
            // setter runs.
            if (string.IsNullOrEmpty(accessoriesString))
            {
                if (!PlayerPrefs.HasKey(prefsAccessoriesString))
                {
                    accessoriesString = string.Format("{0}0,{1}0", ShopInfo.buyBallSkinShopId, ShopInfo.buyAimPointerShopId);
                }
                else
                {
                    accessoriesString = PlayerPrefs.GetString(prefsAccessoriesString);
                }
            }

            return accessoriesString;
        }
        private set
        {
            accessoriesString = value;
            PlayerPrefs.SetString(prefsAccessoriesString, accessoriesString);
        }
    }

    public static int CurrentBallSkin
    {
        get
        {
            // Reading with no saved key stores 0 through the setter, so the key exists from then
            // on.
            if (!PlayerPrefs.HasKey(prefsBallSkinKey))
            {
                CurrentBallSkin = 0;
                return 0;
            }
            else
            {
                return PlayerPrefs.GetInt(prefsBallSkinKey);
            }
        }
        set
        {
            PlayerPrefs.SetInt(prefsBallSkinKey, value);
        }
    }

    public static int CurrentAimPointer
    {
        get
        {
            if (!PlayerPrefs.HasKey(prefsAimPointerKey))
            {
                CurrentAimPointer = 0;
                return 0;
            }
            else
            {
                return PlayerPrefs.GetInt(prefsAimPointerKey);
            }
        }
        set
        {
            PlayerPrefs.SetInt(prefsAimPointerKey, value);
        }
    }

    //----------------------------------------------------------------------------------

    public static void UpdateAccesoriesString(string value)
    {
        if (string.IsNullOrEmpty(value)) return;

        // Appends through the private setter, which saves the whole list; for example "a,b" plus
        // "c" becomes "a,b,c". Null or empty input is ignored.
        AccessoriesString += "," + value;
    }

    //----------------------------------------------------------------------------------

    public static string UserName
    {
        get
        {
            // A Facebook login takes priority; otherwise the locally saved name is returned.
            if (FacebookController.Instance.IsLoggedIn)
            {
                return FacebookController.Instance.Name;
            }
            else
            {
                return PlayerPrefs.GetString("PlayerUserName");
            }
        }

        set
        {
            // Only saves locally; while logged in to Facebook, the getter keeps returning the
            // Facebook name.
            PlayerPrefs.SetString("PlayerUserName", value);
        }
    }
    ////----------------------------------------------------------------------------------
}
