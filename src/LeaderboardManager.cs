/*
 * Drives the leaderboard window. ShowWindow records which board type to show and opens the weekly
 * tab. Each Load method then clears the rows, marks loading, enlarges the chosen tab and asks
 * PlayFabManager for 8 entries of the matching statistic. Results come back through the two static
 * actions: onLeaderboardLoaded stores the formatted entries, and onCurrentUserLeaderboardLoaded
 * merges in the user, fills the rows and ends loading. While IsLoading is true every Load call
 * returns at once, so a load that never reaches the current-user callback keeps the window locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using PlayFab.ClientModels;
using PlayFab;
using Facebook.Unity;

public class LeaderboardManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; with more than one manager in a scene, the last one to wake is the one held.
	/// </summary>
	public static LeaderboardManager Instance;

	/// <summary>
	/// Raised outside this class. Handlers are attached only while the component is enabled, so
	/// results that arrive while it is disabled are missed.
	/// </summary>
	public static Action<List<PlayerLeaderboardEntry>, bool> onLeaderboardLoaded;
	public static Action<PlayerLeaderboardEntry> onCurrentUserLeaderboardLoaded;

	[SerializeField]
	RectTransform[] tabTranform;

	[SerializeField]
	GameObject dots;

	[SerializeField]
	GameObject loading;

	[SerializeField]
	Text[] leaderboardTimeText;

	[SerializeField]
    Text leaderboardTypeText;

    /// <summary>
    /// One of "HNO", "Three", "Obs" or "Star". ShowWindow sets it, and every Load method uses it to
    /// pick the statistic and the title.
    /// </summary>
    string boardType;

	/// <summary>
	/// Row views filled in list order; rows beyond the entry count stay hidden after Reset.
	/// </summary>
	public List<LeaderboardItem> leaderboardsItems;
	/// <summary>
	/// Entries from the last LeaderboardLoaded call, with display names already shortened.
	/// </summary>
	List<PlayerLeaderboardEntry> leaderboardsEntries;

	/// <summary>
	/// Setting this also shows or hides the loading indicator, so the two stay in step.
	/// </summary>
	bool IsLoading
	{
		get
		{
			return isLoading;
		}
		set
		{
			loading.SetActive(value);
			isLoading = value;
		}
	}

	bool isLoading;

    void Awake()
    {
        Instance = this;
    }

    public void ShowWindow(string type)
    {

        // Without a PlayFab session no request is made and the previous board type is kept.
        if (!PlayFabClientAPI.IsClientLoggedIn())
        {
            PopUpWindow.Info info = new PopUpWindow.Info
            {
                description = "You are not logged in. Bad Internet Connection?",
                title = "Not Logged In?",
                type = PopUpWindow.Type.ok
            };

            PopUpsManger.Instance.ShowPopUp(info, result =>
            {

            });

            return;
        }

        foreach (Text text in leaderboardTimeText)
        {
            // Column labels start as "Streak:"; only the weekly Star board changes them to
            // "Stars:".
            text.text = "Streak:";
        }
        boardType = type;
        LoadWeeklyLeaderboard();
    }


	void OnEnable()
	{
		LeaderboardManager.onLeaderboardLoaded += LeaderboardLoaded;
		LeaderboardManager.onCurrentUserLeaderboardLoaded += CurrentUserLeaderboardLoaded;
	}

	void OnDisable()
	{
		LeaderboardManager.onLeaderboardLoaded -= LeaderboardLoaded;
		LeaderboardManager.onCurrentUserLeaderboardLoaded -= CurrentUserLeaderboardLoaded;
	}

	public void LoadGlobalLeaderboard()
	{
		AudioController.Play("Button");
		if (IsLoading)
		{
			return;
		}

		// The enlarged 100 by 90 tab marks the active one: index 1 for global, 0 for weekly and 2
		// for Facebook.
		tabTranform[0].sizeDelta = new Vector2(90f, 80f);
		tabTranform[1].sizeDelta = new Vector2(100f, 90f);
		tabTranform[2].sizeDelta = new Vector2(90f, 80f);

		// Runs after the IsLoading check, so a second tap during a load leaves the rows alone.
		Reset();

		if (boardType == "HNO")
        {
            leaderboardTypeText.text = "Hole 'N One Streak";

            PlayFabManager.instance.LoadLeaderboards(LeaderboardInfo.GLOBAL_HNO_LEADERBOARD, 8);
        }
		else if (boardType == "Three")
        {
            leaderboardTypeText.text = "Three Star Streak";

            PlayFabManager.instance.LoadLeaderboards(LeaderboardInfo.GLOBAL_Three_LEADERBOARD, 8);
        }
		else if (boardType == "Obs")
        {
            leaderboardTypeText.text = "Obstacles Streak";

            PlayFabManager.instance.LoadLeaderboards(LeaderboardInfo.GLOBAL_Obs_LEADERBOARD, 8);
        }
		else if (boardType == "Star")
        {
            leaderboardTypeText.text = "Total Stars";

            PlayFabManager.instance.LoadLeaderboards(LeaderboardInfo.GLOBAL_Stars_LEADERBOARD, 8);
        }

	}

	public void LoadWeeklyLeaderboard()
	{
		if (IsLoading)
		{
			return;
		}

		Reset();
		tabTranform[0].sizeDelta = new Vector2(100f, 90f);
		tabTranform[1].sizeDelta = new Vector2(90f, 80f);
		tabTranform[2].sizeDelta = new Vector2(90f, 80f);
		AudioController.Play("Button");
        if (boardType == "HNO")
        {
            leaderboardTypeText.text = "Hole 'N One Streak";

            PlayFabManager.instance.LoadLeaderboards(LeaderboardInfo.WEEKLY_HNO_LEADERBOARD, 8);
        }
        else if (boardType == "Three")
        {
            leaderboardTypeText.text = "Three Star Streak";

            PlayFabManager.instance.LoadLeaderboards(LeaderboardInfo.WEEKLY_Three_LEADERBOARD, 8);
        }
        else if (boardType == "Obs")
        {
            leaderboardTypeText.text = "Obstacles Streak";

            PlayFabManager.instance.LoadLeaderboards(LeaderboardInfo.WEEKLY_Obs_LEADERBOARD, 8);
        }else if (boardType == "Star")
        {
            leaderboardTypeText.text = "Total Stars";
            Debug.Log("Step 000 LB Stars");
            PlayFabManager.instance.LoadLeaderboards(LeaderboardInfo.WEEKLY_Stars_LEADERBOARD, 8);

            foreach (Text text in leaderboardTimeText)
            {
                text.text = "Stars:";
            }
        }
	}

	public void LoadFBLeaderboard()
	{
		if (IsLoading)
		{
			return;
		}

		Reset();

		tabTranform[0].sizeDelta = new Vector2(90f, 80f);
		tabTranform[1].sizeDelta = new Vector2(90f, 80f);
		tabTranform[2].sizeDelta = new Vector2(100f, 90f);
		AudioController.Play("Button");

        if (boardType == "HNO")
        {
            leaderboardTypeText.text = "Hole 'N One Streak";

            // The Facebook tab requests the global statistic through
            // PlayFabManager.LoadFBLeaderboard.
            PlayFabManager.instance.LoadFBLeaderboard(LeaderboardInfo.GLOBAL_HNO_LEADERBOARD, 8);
        }
        else if (boardType == "Three")
        {
            leaderboardTypeText.text = "Three Star Streak";

            PlayFabManager.instance.LoadFBLeaderboard(LeaderboardInfo.GLOBAL_Three_LEADERBOARD, 8);
        }
        else if (boardType == "Obs")
        {
            leaderboardTypeText.text = "Obstacles Streak";

            PlayFabManager.instance.LoadFBLeaderboard(LeaderboardInfo.GLOBAL_Obs_LEADERBOARD, 8);
        }
        else if (boardType == "Star")
        {
            leaderboardTypeText.text = "Total Stars";

            PlayFabManager.instance.LoadFBLeaderboard(LeaderboardInfo.GLOBAL_Stars_LEADERBOARD, 8);
        }
    }

	void CurrentUserLeaderboardLoaded(PlayerLeaderboardEntry currentUserEntry)
	{
        Debug.Log("Step 1");
        // No row is filled in this case, so the board stays blank with the spinner hidden.
        if (currentUserEntry == null)
		{
            Debug.Log("Step 2");
            IsLoading = false;
			return;
		}

        Debug.Log("Step 3");
        // Only the first word of the name is kept. Split() with no arguments splits on whitespace.
        // A player with no name gets the placeholder that nameless rows show.
        currentUserEntry.DisplayName = (currentUserEntry.DisplayName ?? "McPutts").Split()[0];

        Debug.Log("Step 4");
        // Matches by PlayFabId. It reads the list stored by LeaderboardLoaded, so that callback
        // must have run first.
        PlayerLeaderboardEntry checkEntry = leaderboardsEntries.FirstOrDefault(r => r.PlayFabId == currentUserEntry.PlayFabId);
        Debug.Log("Step 5");
        // When the user is not among the fetched entries, their entry replaces the last row and
        // the dots mark the gap. For example, with 8 entries, rows 0 to 6 show the top and row 7
        // shows the user. An empty board stays empty.
        if (checkEntry == null && leaderboardsEntries.Count > 0)
		{
            Debug.Log("Step 6");
            dots.SetActive(true);
			leaderboardsEntries[leaderboardsEntries.Count - 1] = currentUserEntry;
		}

        Debug.Log("Step 7");
        // Bounded by both lists, so extra rows stay hidden and extra entries are not shown.
        for (int i = 0; i < leaderboardsItems.Count && i < leaderboardsEntries.Count; i++)
		{
			leaderboardsItems[i].SetValues(leaderboardsEntries[i]);
		}

        Debug.Log("Step 8");
        // Releases the guard that every Load method checks.
        IsLoading = false;
	}

	void LeaderboardLoaded(List<PlayerLeaderboardEntry> entries, bool isPrivateDataShown)
	{

		// Entries are changed in place, and the same list is stored below.
		foreach (PlayerLeaderboardEntry entry in entries)
		{
            if(entry.DisplayName == null)
            {
                // Random.Range with int bounds excludes the upper one, giving numbers 1 to 9998.
                entry.DisplayName = "McPutts " + (UnityEngine.Random.Range(1, 9999));
            }
            // Split() with no arguments splits on whitespace. With private data shown, "Ann Lee
            // Smith" becomes "Ann Lee" and the one-word "Ann" becomes "Ann " with a trailing
            // space; otherwise only "Ann" is kept.
            string firstName = entry.DisplayName.Split()[0];
			string lastName = entry.DisplayName.Split().Length > 1 ? entry.DisplayName.Split()[1] : string.Empty;
            if (isPrivateDataShown)
			{
				entry.DisplayName = firstName + " " + lastName;
			}
			else
			{
                entry.DisplayName = firstName;
			}
        }

		leaderboardsEntries = entries;
	}

	/// <summary>
	/// Hides every row, enters the loading state and hides the dots. CurrentUserLeaderboardLoaded
	/// shows the dots again only when the user sits outside the fetched entries.
	/// </summary>
	void Reset()
	{
		leaderboardsItems.ForEach(r =>
		{
			r.Reset();
		});
		IsLoading = true;

		dots.SetActive(false);
	}

	/// <summary>
	/// Enables the first image and disables the second.
	/// </summary>
	void UpdateButtonState(Image activeButtonImage, Image nonActiveButtonImage)
	{
		activeButtonImage.enabled = true;
		nonActiveButtonImage.enabled = false;
	}
}
