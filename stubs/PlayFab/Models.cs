// Stand-in for the PlayFab SDK's request, result and model classes (only the members the game uses).
using System.Collections.Generic;

namespace PlayFab
{
    /// <summary>
    /// Only the endpoint and message are kept, while PlayFab's error also carries an HTTP code, an
    /// error code and details, so a report is just the endpoint, a colon and the message.
    /// </summary>
    public class PlayFabError
    {
        public string ApiEndpoint, ErrorMessage;
        public string GenerateErrorReport() => ApiEndpoint + ": " + ErrorMessage;
        public override string ToString() => GenerateErrorReport();
    }

    public static class PlayFabSettings
    {
        public static string TitleId;
    }
}

namespace PlayFab.ClientModels
{
    public class LoginWithAndroidDeviceIDRequest { public string AndroidDeviceId, TitleId; public bool CreateAccount; }
    public class LoginWithIOSDeviceIDRequest { public string DeviceId, OS, DeviceModel, TitleId; public bool CreateAccount; }
    public class LoginWithCustomIDRequest { public string CustomId; public bool CreateAccount; }
    public class LoginWithFacebookRequest { public string AccessToken, TitleId; public bool CreateAccount; }
    public class LoginResult { public string PlayFabId; public bool NewlyCreated; }

    public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
    public class UpdateUserTitleDisplayNameResult { public string DisplayName; }

    public class GetPlayerCombinedInfoRequest { public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }
    public class GetPlayerCombinedInfoRequestParams { public bool GetUserInventory, GetPlayerProfile; }
    public class GetPlayerCombinedInfoResult { public GetPlayerCombinedInfoResultPayload InfoResultPayload; }
    public class GetPlayerCombinedInfoResultPayload { public PlayerProfileModel PlayerProfile; public List<ItemInstance> UserInventory; }
    public class PlayerProfileModel { public string DisplayName; }
    public class ItemInstance { public string ItemId; }

    public class GetFriendsListRequest { public bool IncludeFacebookFriends, IncludeSteamFriends; }
    public class GetFriendsListResult { public List<FriendInfo> Friends; }
    public class FriendInfo { public string FriendPlayFabId; public UserFacebookInfo FacebookInfo; }
    public class UserFacebookInfo { public string FacebookId, FullName; }

    public enum UserDataPermission { Public }
    public class UserDataRecord { public string Value; }
    public class GetUserDataRequest { public string PlayFabId; }
    public class GetUserDataResult { public Dictionary<string, UserDataRecord> Data; }
    public class UpdateUserDataRequest { public Dictionary<string, string> Data; public UserDataPermission? Permission; }
    public class UpdateUserDataResult { }

    public class StatisticUpdate { public string StatisticName; public int Value; }
    public class StatisticValue { public string StatisticName; public int Value; }
    public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
    public class UpdatePlayerStatisticsResult { }
    public class GetPlayerStatisticsRequest { }
    public class GetPlayerStatisticsResult { public List<StatisticValue> Statistics; }

    public class PlayerLeaderboardEntry { public string PlayFabId, DisplayName; public int Position, StatValue; }
    public class GetLeaderboardRequest { public string StatisticName; public int? MaxResultsCount; }
    public class GetFriendLeaderboardRequest { public string StatisticName; public int StartPosition; public int? MaxResultsCount; }
    public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard; }
    public class GetLeaderboardAroundPlayerRequest { public string StatisticName; public int? MaxResultsCount; }
    public class GetLeaderboardAroundPlayerResult { public List<PlayerLeaderboardEntry> Leaderboard; }
}

namespace PlayFab.ServerModels
{
    public class ItemGrant { public string PlayFabId, ItemId; }
    public class GrantItemsToUsersRequest { public List<ItemGrant> ItemGrants; }
    public class GrantItemsToUsersResult { }
}
