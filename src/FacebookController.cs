/*
 * Wraps the Facebook SDK for login, the profile name, avatar pictures, invites and logout, keeping
 * one instance that persists across scenes. Initialization resumes an existing session. Both a
 * resumed session and a fresh login request the avatar and the name, and each reply raises
 * OnInfoUpdate so listeners can refresh. A fresh login also stores the token string in PlayerPrefs
 * and shows a popup, and a yes result from that popup starts a PlayFab login through Facebook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class FacebookController : MonoBehaviour
{

	public string Name { get; private set; }
	public string LastName { get; private set; }
	public string UserID { get; private set; }

	public bool IsLoggedIn;

	private const string LOGGED_KEY = "FBLoggedIn";

	public static FacebookController Instance;

	/// <summary>
	/// Starting with an empty delegate lets the event be invoked even when it has no subscribers.
	/// </summary>
	public static event Action OnInfoUpdate = delegate { };

	public string CurrentAccessToken
	{
		get { return AccessToken.CurrentAccessToken.TokenString; }
	}

	private void Awake()
	{
		FB.Init(OnInitComplete, OnHideUnity);
		if (!Instance)
		{
			Instance = this;
		}
		else
		{
			Destroy(gameObject);
		}

		// The instance kept as Instance survives scene loads.
		DontDestroyOnLoad(gameObject);
	}

	public void Login()
	{
		var permissions = new List<string>();
		permissions.Add("public_profile");
		permissions.Add("email");
		permissions.Add("user_friends");

		FB.LogInWithReadPermissions(permissions, LoginCallback);
	}

	/// <summary>
	/// Resumed-session path: it makes the same avatar and name requests as a fresh login, but saves
	/// no token and shows no popup.
	/// </summary>
	private void ReLogin()
	{
		UserID = AccessToken.CurrentAccessToken.UserId;
		Debug.Log(UserID);
		DownloadMyAvatar();
		GetName();
	}

	private void LoginCallback(ILoginResult result)
	{
		if (FB.IsLoggedIn)
		{
			PlayerPrefs.SetString("FBToken", AccessToken.CurrentAccessToken.TokenString);
			UserID = AccessToken.CurrentAccessToken.UserId;
			Debug.Log(UserID);
			DownloadMyAvatar();
			GetName();
			IsLoggedIn = true;
			Debug.Log("FB User login Success");
			CallPop();
		}
		else
		{
			Debug.Log("User canceled login");
			OnInfoUpdate();
		}
	}

	private void GetName()
	{
		FB.API("/me?fields=first_name,last_name", HttpMethod.GET, FBGetNameCallback);
	}

	/// <summary>
	/// A failed request leaves the name as it was. A reply expects both first_name and last_name;
	/// a missing key throws here.
	/// </summary>
	private void FBGetNameCallback(IGraphResult result)
	{
		if (!string.IsNullOrEmpty(result.Error))
		{
			return;
		}
		IDictionary dict = Json.Deserialize(result.RawResult) as IDictionary;
		Debug.Log(dict["first_name"] + " " + dict["last_name"]);

		Name = dict["first_name"].ToString();
		LastName = dict["last_name"].ToString();

		OnInfoUpdate();
	}

	public void DownloadMyAvatar()
	{
		FB.API("me/picture?type=square&height=128&width=128", HttpMethod.GET, FbGetPicture);
	}

	private void FbGetPicture(IGraphResult result)
	{
		if (result.Texture != null)
		{
			// Crops the requested 128 by 128 area and uses a bottom-left pivot.
			AvatarController.Instance.Avatar = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
		}
		OnInfoUpdate();
	}

	//Used to get and set the other users Avatar for the leaderboards
	public void GetLeaderboardAvatar(string userID, Image avatar)
	{
		FB.API("/" + userID + "/picture?type=square&height=128&width=128", HttpMethod.GET, result =>
		{
			// The Image may have been destroyed while the request was pending, and Unity's null
			// check also catches that case.
			if (result.Texture == null || avatar == null)
			{
				return;
			}
			avatar.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
		});
	}

	public void InviteFriend()
	{
		FB.Mobile.AppInvite(new Uri("https://invite.example/app"));
	}

	public void Logout()
	{
		// Before the SDK finishes initializing this does nothing, so IsLoggedIn and the avatar
		// stay unchanged.
		if (FB.IsInitialized)
		{
			IsLoggedIn = false;
			FB.LogOut();
			AvatarController.Instance.ResetAvatar();
			OnInfoUpdate();
		}
	}

	private void OnInitComplete()
	{
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
		}
		// A session kept from an earlier run counts as logged in without calling Login.
		if (FB.IsLoggedIn)
		{
			ReLogin();
			IsLoggedIn = true;
		}
		else
		{
			Debug.Log("++++++++++++++ NOT LOGGED IN");
		}
	}

	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game shown: " + isGameShown);
	}

	private void CallPop()
	{
		PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
		{
			description = "You Can Now See Your Facebook Friends Level Scores, Compete Again Them in Your Own Private Leaderboard, and Share Your Wins To Your Facebook Wall!",
			title = "Log In Complete!",
			type = PopUpWindow.Type.ok
		}, result =>
		{
			// Only a yes result starts the PlayFab Facebook login.
			if (result == PopUpWindow.Result.yes)
			{
				PlayFabManager.instance.LoginWithFB();
			}
		});
	}
}
