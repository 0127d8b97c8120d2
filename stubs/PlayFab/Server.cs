// Stand-in for the PlayFab title's backend and server API: players kept in the file the host names (else in memory), answers on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PlayFab.ClientModels;
using PlayFab.ServerModels;

namespace PlayFab
{
    class Player
    {
        public string Id, DisplayName, FacebookId;
        public Dictionary<string, int> Stats = new Dictionary<string, int>();
        public Dictionary<string, UserDataRecord> Data = new Dictionary<string, UserDataRecord>();
        public List<ItemInstance> Inventory = new List<ItemInstance>();
    }

    // The title as its file holds it: the players, each login key with its player's id, the last id given.
    class TitleFile { public List<Player> Players; public Dictionary<string, string> Logins; public long Ids; }

    class PlayFabFailure : Exception { public PlayFabFailure(string message) : base(message) { } }

    // The title: read from the file that Open names and written back after each answer; in memory when none is named.
    // Tests may add other players so leaderboards show more than one row.
    public static class PlayFabStandIn
    {
        internal static readonly List<Player> Players = new List<Player>();
        internal static readonly Dictionary<string, Player> Logins = new Dictionary<string, Player>(); // "android:ID", "ios:ID", "custom:ID", "facebook:FBID"
        internal static Player Current;
        static long ids;
        static string path;
        static readonly System.Text.Json.JsonSerializerOptions json = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };

        static PlayFabStandIn() { EngineHost.WorldReset += () => { Players.Clear(); Logins.Clear(); Current = null; ids = 0; path = null; }; }

        public static void Open(string file)
        {
            path = file;
            if (file == null || !System.IO.File.Exists(file) || new System.IO.FileInfo(file).Length == 0) return;
            var title = System.Text.Json.JsonSerializer.Deserialize<TitleFile>(System.IO.File.ReadAllText(file), json);
            Players.AddRange(title.Players);
            foreach (var l in title.Logins) Logins[l.Key] = Find(l.Value);
            ids = title.Ids;
        }

        static void Save()
        {
            if (path != null)
                System.IO.File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(new TitleFile { Players = Players, Logins = Logins.ToDictionary(l => l.Key, l => l.Value.Id), Ids = ids }, json));
        }

        public static string AddPlayer(string displayName, string facebookId, Dictionary<string, int> stats)
        {
            var p = NewPlayer(facebookId);
            p.DisplayName = displayName;
            if (facebookId != null) Logins["facebook:" + facebookId] = p;
            foreach (var s in stats ?? new Dictionary<string, int>()) p.Stats[s.Key] = s.Value;
            Save();
            return p.Id;
        }

        internal static Player NewPlayer(string facebookId)
        {
            var p = new Player { Id = NewId(), FacebookId = facebookId };
            Players.Add(p);
            return p;
        }

        internal static string NewId() => (0x5EED0000_00000000L + ++ids).ToString("X16");

        internal static Player Find(string id) => Players.FirstOrDefault(p => p.Id == id) ?? throw new PlayFabFailure("no such player");

        // A Facebook-linked player's friends are the other Facebook-linked players (the Facebook stand-in has no friend graph).
        internal static IEnumerable<Player> Friends(Player me) => me.FacebookId == null ? Enumerable.Empty<Player>() : Players.Where(p => p != me && p.FacebookId != null);

        internal static List<PlayerLeaderboardEntry> Board(IEnumerable<Player> players, string statistic) =>
            players.Where(p => p.Stats.ContainsKey(statistic)).OrderByDescending(p => p.Stats[statistic])
                .Select((p, i) => new PlayerLeaderboardEntry { Position = i, PlayFabId = p.Id, DisplayName = p.DisplayName, StatValue = p.Stats[statistic] }).ToList();

        // Does the work and answers at the start of the next frame, in the order asked; a failure goes to the error callback.
        internal static void Answer<T>(string api, Func<T> work, Action<T> done, Action<PlayFabError> failed)
        {
            EngineHost.Later(() =>
            {
                T result;
                try { result = work(); }
                catch (PlayFabFailure e)
                {
                    var error = new PlayFabError { ApiEndpoint = api, ErrorMessage = e.Message };
                    if (failed != null) failed(error); else Debug.Log("PlayFab error " + error.GenerateErrorReport());
                    return;
                }
                Save();
                done?.Invoke(result);
            });
        }
    }

    public static class PlayFabServerAPI
    {
        public static void GrantItemsToUsers(GrantItemsToUsersRequest request, Action<GrantItemsToUsersResult> resultCallback, Action<PlayFabError> errorCallback) =>
            PlayFabStandIn.Answer("GrantItemsToUsers", () =>
            {
                var players = request.ItemGrants.Select(g => PlayFabStandIn.Find(g.PlayFabId)).ToList();
                for (int i = 0; i < players.Count; i++) players[i].Inventory.Add(new ItemInstance { ItemId = request.ItemGrants[i].ItemId });
                return new GrantItemsToUsersResult();
            }, resultCallback, errorCallback);
    }
}
