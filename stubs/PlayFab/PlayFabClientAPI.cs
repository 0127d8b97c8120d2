// Stand-in for the PlayFab SDK's client API: sign-in and the player's calls against the title, answered on a later frame.
using System;
using System.Linq;
using PlayFab.ClientModels;
using S = PlayFab.PlayFabStandIn;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        public static bool IsClientLoggedIn() => S.Current != null;

        /// <summary>
        /// TitleId and customData are not used here: a login is not refused for a missing title id,
        /// and the callbacks get no custom data back.
        /// </summary>
        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) =>
            Login("LoginWithAndroidDeviceID", "android:", request.AndroidDeviceId, null, request.CreateAccount, resultCallback, errorCallback);

        public static void LoginWithIOSDeviceID(LoginWithIOSDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) =>
            Login("LoginWithIOSDeviceID", "ios:", request.DeviceId, null, request.CreateAccount, resultCallback, errorCallback);

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null) =>
            Login("LoginWithCustomID", "custom:", request.CustomId, null, request.CreateAccount, resultCallback, errorCallback);

        // The Facebook stand-in's tokens read "token-<facebookId>"; any other token is taken as the Facebook id itself.
        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            string token = request.AccessToken, fbId = token != null && token.StartsWith("token-") ? token.Substring(6) : token;
            Login("LoginWithFacebook", "facebook:", fbId, fbId, request.CreateAccount, resultCallback, errorCallback);
        }

        static void Login(string api, string kind, string id, string fbId, bool create, Action<LoginResult> done, Action<PlayFabError> failed) =>
            S.Answer(api, () =>
            {
                if (string.IsNullOrEmpty(id)) throw new PlayFabFailure("no id to log in with");
                bool created = !S.Logins.TryGetValue(kind + id, out var p);
                if (created)
                {
                    if (!create) throw new PlayFabFailure("no such player");
                    S.Logins[kind + id] = p = S.NewPlayer(fbId);
                }
                S.Current = p;
                return new LoginResult { PlayFabId = p.Id, NewlyCreated = created };
            }, done, failed);

        // A client call acts for the player signed in when it is made.
        static void Call<T>(string api, Func<Player, T> work, Action<T> done, Action<PlayFabError> failed)
        {
            var me = S.Current;
            S.Answer(api, () => work(me ?? throw new PlayFabFailure("not logged in")), done, failed);
        }

        /// <summary>
        /// Any name is accepted and stored, with none of the length or uniqueness checks PlayFab
        /// makes.
        /// </summary>
        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Call("UpdateUserTitleDisplayName", me =>
            {
                me.DisplayName = request.DisplayName;
                return new UpdateUserTitleDisplayNameResult { DisplayName = me.DisplayName };
            }, resultCallback, errorCallback);

        public static void GetPlayerCombinedInfo(GetPlayerCombinedInfoRequest request, Action<GetPlayerCombinedInfoResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Call("GetPlayerCombinedInfo", me =>
            {
                var ask = request.InfoRequestParameters;
                return new GetPlayerCombinedInfoResult
                {
                    InfoResultPayload = new GetPlayerCombinedInfoResultPayload
                    {
                        PlayerProfile = ask.GetPlayerProfile ? new PlayerProfileModel { DisplayName = me.DisplayName } : null,
                        UserInventory = ask.GetUserInventory ? me.Inventory.Select(i => new ItemInstance { ItemId = i.ItemId }).ToList() : null
                    }
                };
            }, resultCallback, errorCallback);

        /// <summary>
        /// Friends come only from Facebook links; IncludeSteamFriends is ignored.
        /// </summary>
        public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Call("GetFriendsList", me => new GetFriendsListResult
            {
                Friends = (request.IncludeFacebookFriends ? S.Friends(me) : Enumerable.Empty<Player>()).Select(p => new FriendInfo
                {
                    FriendPlayFabId = p.Id,
                    FacebookInfo = new UserFacebookInfo { FacebookId = p.FacebookId, FullName = p.DisplayName ?? "" }
                }).ToList()
            }, resultCallback, errorCallback);

        /// <summary>
        /// Another player's data is returned in full, since permissions are not kept.
        /// </summary>
        public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Call("GetUserData", me =>
            {
                var p = request.PlayFabId == null ? me : S.Find(request.PlayFabId);
                return new GetUserDataResult { Data = p.Data.ToDictionary(d => d.Key, d => new UserDataRecord { Value = d.Value.Value }) };
            }, resultCallback, errorCallback);

        /// <summary>
        /// Permission is ignored, and a key set to null is stored with a null value rather than
        /// removed.
        /// </summary>
        public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Call("UpdateUserData", me =>
            {
                foreach (var d in request.Data)
                    me.Data[d.Key] = new UserDataRecord { Value = d.Value };
                return new UpdateUserDataResult();
            }, resultCallback, errorCallback);

        /// <summary>
        /// Each value simply replaces the last one; no aggregation method and no title setting on
        /// client-posted statistics is applied.
        /// </summary>
        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Call("UpdatePlayerStatistics", me =>
            {
                foreach (var s in request.Statistics) me.Stats[s.StatisticName] = s.Value;
                return new UpdatePlayerStatisticsResult();
            }, resultCallback, errorCallback);

        public static void GetPlayerStatistics(GetPlayerStatisticsRequest request, Action<GetPlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Call("GetPlayerStatistics", me => new GetPlayerStatisticsResult
            {
                Statistics = me.Stats.Select(s => new StatisticValue { StatisticName = s.Key, Value = s.Value }).ToList()
            }, resultCallback, errorCallback);

        /// <summary>
        /// MaxResultsCount has no upper limit here.
        /// </summary>
        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Call("GetLeaderboard", me => new GetLeaderboardResult
            {
                Leaderboard = S.Board(S.Players, request.StatisticName).Take(request.MaxResultsCount ?? 10).ToList()
            }, resultCallback, errorCallback);

        // The player and their friends that have the statistic, ranked among themselves.
        public static void GetFriendLeaderboard(GetFriendLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Call("GetFriendLeaderboard", me => new GetLeaderboardResult
            {
                Leaderboard = S.Board(S.Friends(me).Append(me), request.StatisticName).Skip(request.StartPosition).Take(request.MaxResultsCount ?? 10).ToList()
            }, resultCallback, errorCallback);

        // The entries around the player's own (only theirs when MaxResultsCount is 1); a player without the statistic is at the end with 0.
        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Call("GetLeaderboardAroundPlayer", me =>
            {
                var board = S.Board(S.Players, request.StatisticName);
                int at = board.FindIndex(e => e.PlayFabId == me.Id), count = request.MaxResultsCount ?? 10;
                if (at < 0) board.Add(new PlayerLeaderboardEntry { Position = at = board.Count, PlayFabId = me.Id, DisplayName = me.DisplayName });
                return new GetLeaderboardAroundPlayerResult
                {
                    Leaderboard = board.Skip(Math.Max(0, Math.Min(at - (count - 1) / 2, board.Count - count))).Take(count).ToList()
                };
            }, resultCallback, errorCallback);
    }
}
