/*
 * Handles the PlayFab session for the game. It logs the player in by device ID or Facebook, then
 * pulls profile, inventory, level progress and statistics into UserInfo and LevelMapsUI. It also
 * pushes statistics, user data and display names back to PlayFab. A single instance persists
 * across scenes, and Start picks between showing the loading panel and logging straight in, based
 * on the LinkedAccount pref. Each login request ends in OnLoginResult, OnFBLoginResult or
 * OnLoginError, which start the follow-up fetches and then move on to the menu or reload the
 * scene. Static caches hold the friends list and running statistic totals.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayFabManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; later copies destroy their GameObject, so other scripts reach the
    /// surviving object through this field.
    /// </summary>
    public static PlayFabManager instance;
    private int hasLinked;

    /// <summary>
    /// Keeps one manager: the first object becomes instance and any later one destroys its
    /// GameObject. The object is then marked to persist across scene loads, so login callbacks and
    /// coroutines started on it keep running after scene changes.
    /// </summary>
    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        } else
        {
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(this);
    }

    void Start()
    {
        // The LinkedAccount pref is written by OnFBLoginResult, so its presence means the player
        // logged in before and login starts at once; otherwise the loading panel is shown and no
        // login is started here.
        if (!PlayerPrefs.HasKey("LinkedAccount"))
        {
            Debug.Log("we shoud pop up");
            // Sacar el panel de ayuda para crear la cuenta
            Loading.Instance.loadingPanel.SetActive(true);
        }
        else
        {
            // Only the Android branch of LogIn is reached from here, whatever the real platform.
            string deviceType = "Android";
            LogIn(deviceType ,false);
        }
    }
    /// <summary>
    /// A Facebook session takes priority and ends this method early. Otherwise deviceType picks the
    /// request, and any value other than iOS, Android or Editor sends nothing, so no login callback
    /// fires. Only the iOS request passes newAccount on; the Android and Editor requests always
    /// pass true for CreateAccount.
    /// </summary>
    public void LogIn(string deviceType, bool newAccount)
    {
        if (LoginWithFBIfPossible())
        {
            return;
        }
        switch (deviceType)
        {
            case "iOS":
                var reqIOS = new LoginWithIOSDeviceIDRequest
                {
                    DeviceId = SystemInfo.deviceUniqueIdentifier,
                    OS = SystemInfo.operatingSystem,
                    DeviceModel = SystemInfo.deviceModel,
                    TitleId = PlayFabSettings.TitleId,
                    CreateAccount = newAccount
                };
                PlayFabClientAPI.LoginWithIOSDeviceID(reqIOS, OnLoginResult, error => { OnLoginError(error); }, null);
                break;
            case "Android":
                var reqAndroid = new LoginWithAndroidDeviceIDRequest
                {
                    AndroidDeviceId = SystemInfo.deviceUniqueIdentifier,
                    TitleId = PlayFabSettings.TitleId,
                    CreateAccount = true
                };
                PlayFabClientAPI.LoginWithAndroidDeviceID(reqAndroid, OnLoginResult, error => { OnLoginError(error);}, null);
                break;

            case "Editor":
                //Editor
                var reqCustom = new LoginWithCustomIDRequest
                {
                    CustomId = "UserName-iMac4",
                    CreateAccount = true
                };
                // The custom ID is fixed, so every Editor login reaches the same PlayFab account.
                PlayFabClientAPI.LoginWithCustomID(reqCustom, OnLoginResult, OnLoginError, null);
                break;
        }

    }
    /// <summary>
    /// Returns true when a Facebook login request was sent, which tells LogIn to skip device login.
    /// CreateAccount is false, so this only reaches a PlayFab account already linked to the
    /// Facebook user, and a failure goes to OnLoginError instead of falling back to device login.
    /// </summary>
    public bool LoginWithFBIfPossible()
    {
        if(FacebookController.Instance.IsLoggedIn)
        {
            var reqFB = new LoginWithFacebookRequest()
            {
                AccessToken = FacebookController.Instance.CurrentAccessToken,
                TitleId = PlayFabSettings.TitleId,
                CreateAccount = false
            };
            PlayFabClientAPI.LoginWithFacebook(reqFB, OnFBLoginResult, error => { OnLoginError(error); }, null);
            return true; 
        }
        return false;
    }
    /// <summary>
    /// Unlike LoginWithFBIfPossible, this passes CreateAccount as true and does not check
    /// IsLoggedIn first, so it relies on CurrentAccessToken already being set.
    /// </summary>
    public void LoginWithFB()
    {
        var reqFB = new LoginWithFacebookRequest()
        {
            AccessToken = FacebookController.Instance.CurrentAccessToken,
            TitleId = PlayFabSettings.TitleId,
            CreateAccount = true
        };
        PlayFabClientAPI.LoginWithFacebook(reqFB, OnFBLoginResult, error => { OnLoginError(error); }, null);
    }

    /// <summary>
    /// Fetches inventory and profile in one call; no error callback is passed, so a failure leaves
    /// the prefs and accessories unchanged.
    /// </summary>
    void GetAccountInfo()
    {
        var request = new GetPlayerCombinedInfoRequest
        {
            InfoRequestParameters = new GetPlayerCombinedInfoRequestParams
            {
                GetUserInventory = true,
                GetPlayerProfile = true
            }
        };
        PlayFabClientAPI.GetPlayerCombinedInfo(request, OnGetUserAccountInfoSuccess, null);
    }

    /// <summary>
    /// Saves the server display name in the PlayerUserName pref, which CreateDisplayName reads on
    /// later device logins, and hands every inventory item ID to UserInfo one at a time.
    /// </summary>
    static void OnGetUserAccountInfoSuccess(GetPlayerCombinedInfoResult result)
    {
        PlayerPrefs.SetString("PlayerUserName", result.InfoResultPayload.PlayerProfile.DisplayName);
        //Inventory
        foreach (ItemInstance ins in result.InfoResultPayload.UserInventory)
        {
            UserInfo.UpdateAccesoriesString(ins.ItemId);
        }
    }

    /// <summary>
    /// Running totals per statistic name, added to only by UpdateUserStatistics; values read from
    /// the server in OnGetUserStatisticsSuccess are not stored here.
    /// </summary>
    public static readonly Dictionary<string, int> userStatistics = new Dictionary<string, int>();
    /// <summary>
    /// Friends cache refilled by GetFriendsList and searched by GetOtherAcountInfo, so that lookup
    /// only finds friends loaded by an earlier GetFriendsList.
    /// </summary>
    public static List<FriendInfo> _friends = new List<FriendInfo>();
    /// <summary>
    /// Facebook friends are included so each FriendInfo carries the FacebookInfo that
    /// GetOtherAcountInfo reads. The cache is cleared only once a result arrives, and callback runs
    /// after the refill; on error nothing changes and callback is never called.
    /// </summary>
    public static void GetFriendsList(UnityAction callback = null)
    {
        var request = new GetFriendsListRequest
        {
            IncludeFacebookFriends = true,
            IncludeSteamFriends = false,
        };
        PlayFabClientAPI.GetFriendsList(request,
            (result) =>
            {
                _friends.Clear();
                foreach (FriendInfo f in result.Friends)
                {
                    _friends.Add(f);
                    Debug.Log(f.FriendPlayFabId.ToString());
                }
                if (callback != null)
                {
                    callback();
                }
            },
            null);
    }
    /// <summary>
    /// The player's own ID uses the local avatar and Facebook name instead of the friends cache.
    /// For other IDs the loop does not stop at a match, so a repeated ID ends with the last entry's
    /// values, and an unknown ID leaves name and avatar untouched. Split() with no arguments splits
    /// on whitespace, so a two-word full name shows only its first word.
    /// </summary>
    public void GetOtherAcountInfo(string playFabID, Text name, Image avatar)
    {
        if (playFabID == UserInfo.PlayerData.id)
        {
            avatar.sprite = AvatarController.Instance.Avatar;
            name.text = FacebookController.Instance.Name;
        }
        else
        {
            foreach (FriendInfo f in _friends)
            {
                if (f.FriendPlayFabId != playFabID)
                {
                    continue;
                }
                FacebookController.Instance.GetLeaderboardAvatar(f.FacebookInfo.FacebookId, avatar);
                name.text = f.FacebookInfo.FullName.Split()[0];
            }
        }
    }

    /// <summary>
    /// Reads user data for UserInfo.ID; with no error callback, a failure leaves level progress as
    /// it was.
    /// </summary>
    static void GetUserData()
    {
        var request = new GetUserDataRequest()
        {
            PlayFabId = UserInfo.ID
        };
        PlayFabClientAPI.GetUserData(request, OnGetUserDataSuccess, null);
    }

    /// <summary>
    /// Each key must be a name, an underscore and an integer, and each value an integer string: a
    /// key Map1_3 with value 2 calls CompleteLevel("Map1", 3, 2). A key without an underscore or
    /// with a non-numeric part throws, which skips the remaining keys.
    /// </summary>
    static void OnGetUserDataSuccess(GetUserDataResult result)
    {
        //Complete Leves
        foreach (var item in result.Data)
        {
            string[] _split = item.Key.Split('_');
            LevelMapsUI.CompleteLevel(_split[0], int.Parse(_split[1]), System.Convert.ToInt32(item.Value.Value));
        }
    }

    /// <summary>
    /// permission must match a UserDataPermission member name, since Enum.Parse throws on any other
    /// string before a request is sent. callback gets the same result after the log line, and
    /// failures are not reported.
    /// </summary>
    public static void UpdateUserData(Dictionary<string, string> updates, string permission = "Public", UnityAction<UpdateUserDataResult> callback = null)
    {
        var request = new UpdateUserDataRequest
        {
            Data = updates,
            Permission = (UserDataPermission)System.Enum.Parse(typeof (UserDataPermission), permission)
        };
        PlayFabClientAPI.UpdateUserData(request, result =>
        {
            OnUpdateUserDataSuccess(result);
            if (callback != null)
            {
                callback(result);
            }
        }, null);
    }

    static void OnUpdateUserDataSuccess(UpdateUserDataResult result)
    {
        Debug.Log("Player Stats Updated");
    }

    /// <summary>
    /// Local PlayerData is updated before the server call, so it holds the new values even if the
    /// request fails. Each entry is sent with its raw value while userStatistics adds it to a
    /// running total: with 5 cached and an update of 3, the request carries 3 and the cache becomes
    /// 8.
    /// </summary>
    public static void UpdateUserStatistics(Dictionary<string, int> updates)
    {
        UserInfo.PlayerData.UpdateUserStatistics(updates);

        var request = new UpdatePlayerStatisticsRequest();
        request.Statistics = new List<StatisticUpdate>();
        foreach (KeyValuePair<string, int> entry in updates)
        {
            int oldValue = 0;
            // TryGetValue leaves oldValue at 0 for a name not yet cached, so the first update just
            // stores the value.
            userStatistics.TryGetValue(entry.Key, out oldValue);
            request.Statistics.Add(new StatisticUpdate
            {
                StatisticName = entry.Key,
                Value = entry.Value,
            });
            userStatistics[entry.Key] = oldValue + entry.Value;
        }
        PlayFabClientAPI.UpdatePlayerStatistics(request, OnUpdateUserStatisticsSuccess, OnUpdateUserStatisticsError);
    }

    static void OnUpdateUserStatisticsSuccess(UpdatePlayerStatisticsResult result)
    {
        Debug.Log("Player Stats Updated");
    }

    static void OnUpdateUserStatisticsError(PlayFabError error)
    {
        Debug.Log("User Statistics not load " + error.ToString());
    }

    /// <summary>
    /// Loads every statistic of the logged-in player; it is called from OnLoginResult only, so
    /// Facebook logins skip it.
    /// </summary>
    static void GetUserStatistics()
    {
        var request = new GetPlayerStatisticsRequest();
        PlayFabClientAPI.GetPlayerStatistics(request, OnGetUserStatisticsSuccess, OnGetUserStatisticsError);
    }

    /// <summary>
    /// Passes statistics to PlayerData one at a time, each wrapped in its own single-entry
    /// dictionary.
    /// </summary>
    static void OnGetUserStatisticsSuccess(GetPlayerStatisticsResult result)
    {
        foreach (StatisticValue entry in result.Statistics)
        {
            Dictionary<string, int> userStatistic = new Dictionary<string, int> { {entry.StatisticName, entry.Value}  };
            UserInfo.PlayerData.UpdateUserStatistics(userStatistic);
        }
    }

    static void OnGetUserStatisticsError(PlayFabError error)
    {
        Debug.Log("Something went wrong " + error.ToString());
    }

    /// <summary>
    /// Each successful load also requests the player's own entry through a separate call, and the
    /// false flag marks the list as global for listeners; LoadFBLeaderboard passes true for the
    /// friends version. A failed request raises nothing.
    /// </summary>
    public void LoadLeaderboards(string statisticName, int maxResultCount = 8)
    {
        var request = new GetLeaderboardRequest
        {
            MaxResultsCount = maxResultCount,
            StatisticName = statisticName
        };
        PlayFabClientAPI.GetLeaderboard(request, (result) =>
        {
            LoadCurrentUserLeaderboard(statisticName);
            if (LeaderboardManager.onLeaderboardLoaded != null)
            {
                LeaderboardManager.onLeaderboardLoaded.Invoke(result.Leaderboard, false);
            }
        }, null);
    }

    
    /// <summary>
    /// Same flow as LoadLeaderboards but limited to the player's friends, flagged with true for
    /// listeners.
    /// </summary>
    public void LoadFBLeaderboard(string type, int maxResultCount = 8)
    {
        var request = new GetFriendLeaderboardRequest()
        {
            MaxResultsCount = maxResultCount,
            StatisticName = type
        };
        PlayFabClientAPI.GetFriendLeaderboard(request, (result) =>
        {
            LoadCurrentUserLeaderboard(type);
            if (LeaderboardManager.onLeaderboardLoaded != null)
            {
                LeaderboardManager.onLeaderboardLoaded.Invoke(result.Leaderboard, true);
            }
        }, null);
    }

    /// <summary>
    /// Asking for one result around the player returns the player's own row. Listeners get null
    /// when that list comes back empty, and nothing is raised when no listener is attached or the
    /// request fails.
    /// </summary>
    public void LoadCurrentUserLeaderboard(string statisticName)
    {
        var request = new GetLeaderboardAroundPlayerRequest
        {
            MaxResultsCount = 1,
            StatisticName = statisticName
        };
        PlayFabClientAPI.GetLeaderboardAroundPlayer(request, (result) =>
        {
            if (LeaderboardManager.onCurrentUserLeaderboardLoaded != null)
            {
                if (result.Leaderboard.Count > 0)
                {
                    LeaderboardManager.onCurrentUserLeaderboardLoaded.Invoke(result.Leaderboard[0]);
                }
                else
                {
                    LeaderboardManager.onCurrentUserLeaderboardLoaded.Invoke(null);
                }
            }
        }, null);
    }

    
    /// <summary>
    /// Top three friends for one level's statistic, starting from first place; the raw result goes
    /// straight to callback, and failures never call it.
    /// </summary>
    public void LoadLevelLeaderboard(string levelID, System.Action<GetLeaderboardResult> callback)
    {
        var request = new GetFriendLeaderboardRequest
        {
            MaxResultsCount = 3,
            StatisticName = levelID,
            StartPosition = 0
        };
        PlayFabClientAPI.GetFriendLeaderboard(request, callback, null);
    }

    /// <summary>
    /// Scores a level so higher is better and one shot outweighs 1000 seconds: 3 shots in 45
    /// seconds give 100000 - (3000 + 45) = 96955. The score is kept and sent only if it is not
    /// lower than the stored best. A level seen for the first time starts at 0, so a negative
    /// score, such as 100 shots and 1 second, is never stored.
    /// </summary>
    public void UpdateLevelLeaderboard(string levelID, int shots, int seconds)
    {
        if (!UserInfo.PlayerData.statistics.ContainsKey(levelID))
        {
            UserInfo.PlayerData.statistics.Add(levelID, 0);
        }

        int newStat = 100000 - (shots * 1000 + seconds);

        if (UserInfo.PlayerData.statistics[levelID] > newStat)
            return;
        UserInfo.PlayerData.statistics[levelID] = newStat;

        Dictionary<string, int> update = new Dictionary<string, int> { { levelID, newStat } };
        // Goes through UpdateUserStatistics, which also adds newStat to the running total in
        // userStatistics.
        UpdateUserStatistics(update);
    }

    /// <summary>
    /// Marks the Facebook session and sets LinkedAccount so later launches log in from Start. Both
    /// branches set the display name and load friends; existing accounts also reload inventory,
    /// profile and level data, but statistics are not fetched on this path.
    /// </summary>
    void OnFBLoginResult(LoginResult result)
    {
        string message = string.Format("+++++++++++++++++++++++++++++++PlayFab Authentication Successful!\n Player ID: " + result.PlayFabId);
        Debug.Log(message);
        UserInfo.PlayerData.UpdateUserData(result.PlayFabId);

        FacebookController.Instance.IsLoggedIn = true;
        PlayerPrefs.SetInt("LinkedAccount", 1);
        
        if (result.NewlyCreated)
        {
            CreateDisplayName();
            GetFriendsList();
        }
        else
        {
            CreateDisplayName();
            GetFriendsList();
            GetAccountInfo();
            GetUserData();
            
            
        }
        // Runs once per device: the FBLinkedAccount flag stops the three locally saved global
        // scores from being pushed again on later Facebook logins. GetInt returns 0 for a missing
        // key, so an absent score is sent as 0.
        if(!PlayerPrefs.HasKey("FBLinkedAccount"))
        {
            //Change player data only one time and set prefs to true
            PlayerPrefs.DeleteKey("MaptoPFMap1");
            PlayerPrefs.DeleteKey("MaptoPFMap2");
            PlayerPrefs.DeleteKey("MaptoPFMap3");
            int starUpdate = PlayerPrefs.GetInt(LeaderboardInfo.GLOBAL_Stars_LEADERBOARD);
            int hnoUpdate = PlayerPrefs.GetInt("GLOBAL_HNO_LEADERBOARD");
            int threeUpdate = PlayerPrefs.GetInt("GLOBAL_Three_LEADERBOARD");

            Dictionary<string, int> userLevels = new Dictionary<string, int> { {
                    LeaderboardInfo.GLOBAL_Stars_LEADERBOARD, starUpdate}, {
                        LeaderboardInfo.GLOBAL_HNO_LEADERBOARD, hnoUpdate }, {
                        LeaderboardInfo.GLOBAL_Three_LEADERBOARD,  threeUpdate} };

            PlayFabManager.UpdateUserStatistics(userLevels);
            PlayerPrefs.SetInt("FBLinkedAccount", 1);
        }

        
        //Go to Game
        if(SceneManager.GetActiveScene().name == "Loading")
        {
            // In the Loading scene the panel is hidden and the menu loaded; any other scene is
            // reloaded.
            Loading.Instance.loadingPanel.SetActive(false);
            StartCoroutine(Loading.Instance.LoadMenu());
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);   
        }
    }

    /// <summary>
    /// Handles device login success. Unlike the Facebook path, it fetches statistics, skips the
    /// friends list and the one-time score upload, and always hides the panel and loads the menu,
    /// whatever scene is active. CreateDisplayName runs before GetAccountInfo returns, so without
    /// Facebook it sends the name saved in prefs by an earlier session.
    /// </summary>
    void OnLoginResult(LoginResult result)
    {
        string message = string.Format("XX^^^^^^^^^^^^^^^^^^^^^^^^^^^^^PlayFab Authentication Successful!\n Player ID: " + result.PlayFabId);
        UserInfo.PlayerData.UpdateUserData(result.PlayFabId);
        Debug.Log(message);
        if(result.NewlyCreated)
        {
            CreateDisplayName();
        }
        else
        {
            CreateDisplayName();
            GetAccountInfo();
            GetUserStatistics();
            GetUserData();
        }

        Loading.Instance.loadingPanel.SetActive(false);
        StartCoroutine(Loading.Instance.LoadMenu());
    }
    /// <summary>
    /// The error is not inspected; the game goes on without a session, to the menu from the Loading
    /// scene or by reloading any other scene, and the loading panel is left as it is.
    /// </summary>
    void OnLoginError(PlayFabError error)
    {

        //Start Game
        if (SceneManager.GetActiveScene().name == "Loading")
        {
            StartCoroutine(Loading.Instance.LoadMenu());
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// A Facebook session gives first plus last name, which is also stored in UserInfo.UserName;
    /// otherwise the saved PlayerUserName pref is sent back.
    /// </summary>
    void CreateDisplayName()
    {
        if(FacebookController.Instance.IsLoggedIn)
        {
            string playerName = FacebookController.Instance.Name + " " + FacebookController.Instance.LastName;
            UpdateDisplayName(playerName);
            UserInfo.UserName = playerName;
        }
        else
        {
            UpdateDisplayName(PlayerPrefs.GetString("PlayerUserName"));
        }
    }
    /// <summary>
    /// PlayerData.name takes the name PlayFab returns, only on success, and callback then gets the
    /// same result.
    /// </summary>
    public void UpdateDisplayName(string displayName, UnityAction<UpdateUserTitleDisplayNameResult> callback = null)
    {
        var request = new UpdateUserTitleDisplayNameRequest
        {
            DisplayName = displayName
        };

        PlayFabClientAPI.UpdateUserTitleDisplayName(request, (result) =>
        {
            UserInfo.PlayerData.name = result.DisplayName;
            if (callback != null)
            {
                callback(result);
            }
        }, null);
    }
}
