// Stand-in for the Facebook SDK (Facebook.Unity): the device's one account, login and a few Graph paths, answered on a later frame.
// The login is kept with the device's data (PlayerPrefs) until a logout, as the SDK keeps its token on the device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum HttpMethod { GET, POST }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface ILoginResult : IResult { }

    sealed class Result : IGraphResult, ILoginResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public Texture2D Texture { get; set; }

        public static Result Json(object body, string error = null) => new Result { Error = error, RawResult = MiniJSON.Json.Serialize(body) };
        public static Result Fail(string message) => Json(new Dictionary<string, object> { ["error"] = new Dictionary<string, object> { ["message"] = message } }, message);
    }

    // The device's Facebook account, named by the host (GOLF_FACEBOOK); its id follows from the name, its token is "token-" + Id.
    public static class LocalAccount
    {
        public static string Name = "Sam Putter";
        public static string Id => (BitConverter.ToUInt64(SHA256.HashData(Encoding.UTF8.GetBytes(Name))) % 1_000_000_000_000_000).ToString("D15");
        public static string FirstName => Name.Split(' ')[0];
        public static string LastName => Name.Substring(FirstName.Length).Trim();
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; }
        public string UserId { get; }
        internal AccessToken(string userId) { UserId = userId; TokenString = "token-" + userId; }
    }

    public static class FB
    {
        static int photoCount;
        const string SavedLogin = "FacebookStandIn.UserId";
        static FB() { EngineHost.WorldReset += () => { IsInitialized = false; AccessToken.CurrentAccessToken = null; photoCount = 0; }; }

        public static bool IsInitialized { get; private set; }
        /// <summary>
        /// The token here carries no expiry, so a login stays valid until LogOut or a world reset.
        /// </summary>
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            EngineHost.Later(() =>
            {
                IsInitialized = true;
                if (PlayerPrefs.HasKey(SavedLogin)) AccessToken.CurrentAccessToken = new AccessToken(PlayerPrefs.GetString(SavedLogin));
                onInitComplete?.Invoke();
            });
        }

        /// <summary>
        /// Only logs; no app-activation event is sent as the SDK would.
        /// </summary>
        public static void ActivateApp() => Debug.Log("[Facebook] app activated");

        /// <summary>
        /// Permissions are ignored and no dialog is shown: once Init has run, the login always
        /// succeeds as LocalAccount and is saved under SavedLogin.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            EngineHost.Later(() =>
            {
                if (!IsInitialized) { callback?.Invoke(Result.Fail("Facebook is not ready yet")); return; }
                var token = AccessToken.CurrentAccessToken = new AccessToken(LocalAccount.Id);
                PlayerPrefs.SetString(SavedLogin, token.UserId);
                Debug.Log("[Facebook] logged in as " + LocalAccount.Id);
                callback?.Invoke(new Result());
            });
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; PlayerPrefs.DeleteKey(SavedLogin); Debug.Log("[Facebook] logged out"); }

        /// <summary>
        /// formData is ignored, and only the paths Graph knows are answered; every other query gets
        /// an error result.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null)
        {
            EngineHost.Later(() => callback?.Invoke(Graph(query, method)));
        }

        static Result Graph(string query, HttpMethod method)
        {
            if (!IsLoggedIn) return Result.Fail("not logged in to Facebook");
            var split = query.Split('?');
            var parts = split[0].Trim('/').Split('/');
            bool me = parts[0] == "me" || parts[0] == LocalAccount.Id;
            if (method == HttpMethod.GET && me && parts.Length == 1)
            {
                var args = split.Length > 1 ? split[1].Split('&').Select(a => a.Split('=')).ToDictionary(a => a[0], a => a.Length > 1 ? a[1] : "") : new Dictionary<string, string>();
                var known = new Dictionary<string, object> { ["id"] = LocalAccount.Id, ["first_name"] = LocalAccount.FirstName, ["last_name"] = LocalAccount.LastName, ["name"] = LocalAccount.Name };
                var fields = (args.TryGetValue("fields", out var f) ? f + ",id" : "id,name").Split(',').Distinct();
                return Result.Json(fields.Where(known.ContainsKey).ToDictionary(k => k, k => known[k]));
            }
            // Any user's picture is a blank 128 by 128 texture with an empty RawResult.
            if (method == HttpMethod.GET && parts.Length == 2 && parts[1] == "picture")
                return new Result { RawResult = "", Texture = new Texture2D(128, 128) };
            if (method == HttpMethod.POST && me && parts.Length == 2 && parts[1] == "photos")
            {
                var id = (1000 + ++photoCount).ToString();
                Debug.Log("[Facebook] photo posted: " + id);
                return Result.Json(new Dictionary<string, object> { ["id"] = id });
            }
            return Result.Fail("the stand-in does not answer " + method + " " + query);
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl) => Debug.Log("[Facebook] app invite sent: " + appLinkUrl);
        }
    }
}
