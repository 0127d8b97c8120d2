using System.Collections.Generic;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Jobs 1 to 17 played through the host: a fresh world, the host's scenes, the commands a player types.
[Collection("engine")]
public class HostJobsTests : System.IDisposable
{
    public void Dispose() => StoreStandIn.ForgetPaid(); // what a test paid for stays with its own worlds

    static string Run(params string[] lines) => string.Concat(lines.Select(Commands.Execute));
    static string Show => Commands.Show();
    static int Pref(string key) => PlayerPrefs.GetInt(key);

    // A new install: boot, the name typed and confirmed, the main menu.
    static void FirstRun(string name = "Bob", string server = null)
    {
        Game.Start(null, server);
        Run("wait 3", "type NameInput " + name, "tap ConfirmButton", "wait 3");
        Assert.StartsWith("scene: MainMenu", Show);
    }

    static string[] Taps(int n, string line) => Enumerable.Repeat(line, n).ToArray();

    [Fact]
    public void Job01_Boot_StartsAnalytics_ThenLoadsLoadingAfterTwoSeconds()
    {
        Game.Start();
        Run("wait 1.9");
        Assert.StartsWith("scene: Boot", Show);
        Assert.True(GameAnalyticsSDK.GameAnalytics.Initialized);
        Run("wait 0.2");
        Assert.StartsWith("scene: Loading", Show);
    }

    [Fact]
    public void Job02_FirstRun_GivesStartingStock_OldInstall_TurnsPurchasesIntoInfinites()
    {
        Game.Start();
        Run("wait 3");
        Assert.Equal((100, 10, -100, 1f, 1), (Pref("Stars"), Pref("Boosters"), Pref("RotSetVal"), PlayerPrefs.GetFloat("SoundFX"), Pref("RateNumber")));
        Assert.Equal(0.15f, AudioListener.volume);
        Assert.Contains("NameInput: []", Show); // the name panel is up

        Game.Start();
        PlayerPrefs.SetInt("OldSchool", 1);
        PlayerPrefs.SetInt("com.gm.everything", 1);
        Run("wait 3");
        Assert.Equal((1, 1, 100, 0), (Pref("infiniteLives"), Pref("infiniteBoosters"), Pref("RotSetVal"), Pref("Stars")));

        Game.Start(); // upgraded before, sound off
        PlayerPrefs.SetInt("hasUpgraded", 1);
        PlayerPrefs.SetInt("RateNumber", 4);
        Run("wait 3");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(5, Pref("RateNumber"));
    }

    [Fact]
    public void Job03_NewAccount_NeedsThreeToNineteenCharacters_ThenLogsInAndNamesThePlayer()
    {
        Game.Start();
        Run("wait 3", "type NameInput Al");
        Assert.Equal("ConfirmButton is not interactable\n", Run("tap ConfirmButton"));
        Run("type NameInput Bo!b   Ray");
        Assert.Contains("NameInput: [Bob Ray]", Show);
        Run("tap ConfirmButton", "wait 0.1");
        Assert.True(PlayFabClientAPI.IsClientLoggedIn());
        Assert.Equal(("Bob Ray", "Bob Ray", 1), (UserInfo.PlayerData.name, PlayerPrefs.GetString("PlayerUserName"), Pref("LinkedAccount")));
        Run("wait 2.1");
        Assert.Contains("ProfileName: Bob Ray", Show);
    }

    [Fact]
    public void Job04_ChangeName_UpdatesPlayFab_AndReloadsTheMenu()
    {
        FirstRun();
        Run("tap EditNameButton", "type NameInput Jo");
        Assert.Contains("ChangeNameButton: (not interactable)", Show);
        Run("type NameInput Joan", "tap ChangeNameButton", "wait 1");
        Assert.Equal(("Joan", "Joan"), (UserInfo.PlayerData.name, PlayerPrefs.GetString("PlayerUserName")));
        Assert.Contains("ProfileName: Joan", Show);
        Assert.DoesNotContain("ChangeNameButton", Show); // reloaded: the window is closed again
    }

    [Fact]
    public void Job05_Facebook_LogsIn_LinksPlayFab_SharesAndLogsOut()
    {
        Game.Start();
        PlayerPrefs.SetInt("GLOBAL_HNO_LEADERBOARD", 4); // local bests, pushed once at the link
        PlayerPrefs.SetInt("GLOBAL_Three_LEADERBOARD", 2);
        Run("wait 3", "tap FacebookButton", "wait 0.2");
        Assert.Contains("PopUpTitle: Log In Complete!", Show);
        Run("tap OkButton", "wait 3");
        Assert.Contains("ProfileName: Sam", Show);
        Assert.Equal((1, 1), (Pref("FBLinkedAccount"), Pref("LinkedAccount")));
        Assert.True(PlayFabClientAPI.IsClientLoggedIn());
        Run("tap GUIMainMenu LeaderBoardOpen HNO", "wait 0.1", "tap LeaderboardPanel LoadGlobalLeaderboard", "wait 0.1");
        Assert.Contains("Row1Name: Sam\nRow1Value: 4", Show);
        Run("tap GUIMainMenu LeaderBoardOpen Three", "wait 0.1", "tap LeaderboardPanel LoadGlobalLeaderboard", "wait 0.1");
        Assert.Contains("Row1Name: Sam\nRow1Value: 2", Show);
        Run("tap LevelProgress LoginToFacebook", "wait 0.2");
        Assert.Contains("PopUpTitle: Share Complete!", Show);
        Run("tap OkButton", "tap FacebookController Logout");
        Assert.False(FacebookController.Instance.IsLoggedIn);
        var log = Logged.While(() => Run("tap LevelProgress LoginToFacebook", "tap FacebookController Logout", "wait 0.1"));
        Assert.Contains("[Facebook] logged out", log);         // before the name came: its request fails
        Assert.DoesNotContain("Exception", log);
    }

    [Fact]
    public void Job06_MainMenu_Stars_CrossPromo_AndTheTenTapGift()
    {
        FirstRun();
        Assert.Contains("StarText: 100", Show);
        Run("tap GUIMainMenu CallCrossPromo", "wait 0.1");
        Assert.DoesNotContain("PopUpTitle", Show); // the ad was ready and shown
        Run("tap GUIMainMenu CallCrossPromo");
        Assert.Contains("PopUpTitle: No News", Show);
        Run(Taps(10, "tap GUIMainMenu SettingStars"));
        Run(Taps(10, "tap GUIMainMenu SettingStars"));
        Assert.Contains("StarText: 50100", Show); // once only
        Run("tap GUIMainMenu CallLaserShop");
        Assert.Contains("com.gm.laser1: 1500 Stars", Show);
        Run("tap ChallengesButton", "tap HNOButton", "wait 0.5", "tap CallMainMenu", "wait 0.5"); // Hole 'N One mode, then the menu
        Assert.DoesNotContain("LevelOneStars", Show); // the courses wait for Play
        Run("tap PlayButton");
        Assert.Equal(MatchInfo.ModeType.SinglePlayer, MatchInfo.LastModeType);
        Assert.Contains("LevelOneStars: 0/243", Show);
    }

    [Fact]
    public void Job07_CourseSelect_ShowsStarsOutOf243_AndPicksTheMap()
    {
        Game.Start();
        PlayerPrefs.SetInt("LevelTwo.001.StarsCount", 3);
        PlayerPrefs.SetInt("LevelTwo.002.StarsCount", 2);
        Run("wait 3", "type NameInput Bob", "tap ConfirmButton", "wait 3", "tap PlayButton");
        Assert.Contains("LevelTwoStars: 5/243", Show);
        Assert.Contains("LevelOneStars: 0/243", Show);
        Run("tap LevelTwo LoadLevel", "wait 0.1");
        Assert.Equal("LevelTwo", PlayerPrefs.GetString("mapName"));
        Assert.StartsWith("scene: Map1", Show);
    }

    [Fact]
    public void Job08_Settings_SwitchAndAreShownNextTime()
    {
        FirstRun();
        Run("tap AimSlider value 0", "tap AutoAimSlider value 0", "tap CinemaSlider value 0", "tap SoundSlider value 0");
        Assert.Equal((100, 2, 2, 0f), (Pref("RotSetVal"), Pref("AutoAimVal"), Pref("CinemaVal"), PlayerPrefs.GetFloat("SoundFX")));
        Assert.Equal(0f, AudioListener.volume);
        EngineHost.LoadScene("MainMenu"); EngineHost.Step();
        Assert.Contains("AimText: Off\nAutoAimText: Off\nCinemaText: Off\nSoundText: off", Show);
        Run("tap SoundSlider value 1");
        Assert.Equal(0.15f, AudioListener.volume);
    }

    [Fact]
    public void Job09_PlayerLevel_RaisesTheLevel_ShowsAndCreditsItsReward()
    {
        FirstRun();
        PlayerPrefs.SetInt("XPoints", 150);
        PlayerPrefs.SetInt("LevelOne.001.StarsCount", 2);
        EngineHost.LoadScene("MainMenu"); Run("wait 0.1");
        Assert.Contains("CongratsLevel: 1\nCongratsStars: 50 Stars", Show);
        Assert.Equal((2, 150), (Pref("LP_CurrentLevel"), Pref("Stars")));
        Run("tap CongratsClose", "tap LevelProgress RecalculateStats");
        Assert.DoesNotContain("Congrats", Show);
        Assert.Contains("StarText: 150", Show);
        Assert.Contains("LevelsCompleted: 1", Show);
    }

    [Fact]
    public void Job10_Shop_ReadsAccessories_StartsPurchases_AndSwitchesTabs()
    {
        FirstRun();
        Assert.Equal(22, ShopInfo.Accessories.Count);
        Run("tap GUIMainMenu CallLaserShop", "tap Shop ballButton");
        Assert.Contains("com.gm.ball16: 1000 Stars", Show);
        Assert.DoesNotContain("com.gm.laser1", Show);
        Run("tap Shop starButton", "tap com.gm.starpack2", "wait 0.1");
        Assert.Equal(100, Pref("Stars")); // unpaid here
        Run("tap Shop RestoreIAP");
        Assert.Equal(2, Pref("RestoreNum"));
    }

    [Fact]
    public void Job11_ShopElement_TradesStarsForLivesAndBoosters_OrAsksForStars()
    {
        FirstRun();
        Run("tap GUIMainMenu CallLaserShop", "tap Shop LivesButton", "tap refillStars");
        Assert.Contains("PopUpTitle: Low On Stars?", Show);
        Run("tap OkButton");
        Assert.Contains("com.gm.starpack1: 2500 Stars", Show);
        PlayerPrefs.SetInt("Stars", 23000);
        PlayerPrefs.SetInt("Lives", 0);
        Run("tap Shop LivesButton", "tap refillStars");
        Assert.Equal((5, 22500), (Pref("Lives"), Pref("Stars")));
        Run("tap 2hourslives", "tap InfiniteLives", "tap Shop boosterButton", "tap 10Boosters", "tap 25Boosters");
        Assert.Equal((1, 45, 10000), (Pref("infiniteLives"), Pref("Boosters"), Pref("Stars")));
        Assert.True(PlayerPrefs.HasKey("unlimitedLivesStart"));
        Run("tap InfiniteBoosters");
        Assert.Contains("PopUpTitle: Power Player!", Show);
        Assert.True(StoreManager.instance.hasInfiniteBooster());
        Assert.Equal(0, Pref("Stars"));
    }

    [Fact]
    public void Job12_ShopAccessory_BuysWithStars_UsesAndPutsBack()
    {
        FirstRun();
        PlayerPrefs.SetInt("Stars", 1001);
        Run("tap GUIMainMenu CallLaserShop", "tap Shop ballButton", "tap com.gm.ball3", "wait 0.1");
        Assert.Contains("com.gm.ball3: In Use", Show);
        Assert.Contains("com.gm.ball0: Use?", Show);
        Assert.Equal((1, 3), (Pref("Stars"), UserInfo.CurrentBallSkin));
        Run("tap OkButton", "tap com.gm.ball5");
        Assert.Contains("PopUpTitle: Low On Stars?", Show);
        Run("tap OkButton", "tap Shop ballButton", "tap com.gm.ball3");
        Assert.Contains("com.gm.ball3: Use?", Show);
        Assert.Equal(0, UserInfo.CurrentBallSkin);
        Run("tap com.gm.ball3");
        Assert.Contains("com.gm.ball3: In Use", Show);
        Assert.Contains("com.gm.ball3", PlayerPrefs.GetString("accessoriesString"));
        PlayerPrefs.SetInt("Stars", 1001);
        Run("tap com.gm.ball12");
        Assert.Contains("com.gm.ball1: 1000 Stars", Show); // owning ball12 is not owning ball1
    }

    [Fact]
    public void Job13_FreeStuff_VideoRewards_ElseSorry()
    {
        FirstRun();
        Run("tap FreeStuffPanel FreeStarButton", "wait 0.1");
        Assert.Contains("PopUpTitle: Free Stars", Show);
        Assert.Equal(125, Pref("Stars"));
        Assert.Contains("StarText: 125", Show);
        Run("tap OkButton", "tap FreeStuffPanel FreeStarButton");
        Assert.Contains("PopUpTitle: Sorry, No Videos!", Show);
        Run("tap OkButton", "tap FreeStuffPanel FreeBoosterButton", "wait 0.1"); // the sorry reloaded a video
        Assert.Equal(13, Pref("Boosters"));
        Run("tap FreeStuffPanel BuySpecial", "wait 0.1");
        Assert.Equal((1, 0), (Pref("RestoreNum"), Pref("infiniteLives")));
    }

    [Fact]
    public void Job14_Purchaser_CreditsWhatEachPaidProductSays()
    {
        FirstRun();
        StoreStandIn.PayPurchases = true;
        Run("tap GUIMainMenu CallLaserShop", "tap Shop starButton", "tap com.gm.starpack1", "wait 0.1");
        Assert.Equal((2600, 1), (Pref("Stars"), Pref("noAds")));
        Assert.Contains("PopUpTitle: 2500 Stars!", Show);
        Run("tap FreeStuffPanel BuySpecial", "wait 0.1");
        Assert.Equal((22600, 1, 1), (Pref("Stars"), Pref("infiniteLives"), Pref("infiniteBoosters")));
    }

    [Fact]
    public void Job15_MasterAdListener_DoesWhatTheAdZoneSays()
    {
        FirstRun();
        Run("tap SpinButton", "wait 0.1"); // the video watched: the wheel's prize, shown
        Assert.Contains(Pref("Stars") - 100, new[] { 10, 25, 50, 100 });
        Assert.Contains("StarText: " + Pref("Stars"), Show);
        Run("tap SpinButton");
        Assert.Contains("PopUpTitle: Sorry, No Videos!", Show);
    }

    [Fact]
    public void Job16_Leaderboards_NeedALogin_ListTheTop_AndPutThePlayerIn()
    {
        Game.Start();
        Run("wait 3");
        EngineHost.LoadScene("MainMenu"); Run("tap GUIMainMenu LeaderBoardOpen Star");
        Assert.Contains("PopUpTitle: Not Logged In?", Show);

        FirstRun();
        for (int i = 1; i <= 9; i++) PlayFabStandIn.AddPlayer("Rival" + i + " X", null, new Dictionary<string, int> { [LeaderboardInfo.GLOBAL_HNO_LEADERBOARD] = 10 * i });
        Run("tap GUIMainMenu LeaderBoardOpen HNO", "wait 0.1");
        Assert.Contains("BoardType: Hole 'N One Streak", Show);
        Assert.DoesNotContain("Row1Rank", Show); // nobody has a weekly streak
        Run("tap LeaderboardPanel LoadGlobalLeaderboard", "wait 0.1");
        var shown = Show;
        Assert.Contains("Row1Rank: 1\nRow1Name: Rival9\nRow1Value: 90", shown);
        Assert.Contains("Row8Rank: 10\nRow8Name: Bob\nRow8Value: 0", shown); // Bob has no streak: last, with 0
        Assert.Contains("Dots: ...", shown);

        PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest(), null, null); // Bob's account has no name on the server
        Run("wait 0.1", "tap LeaderboardPanel LoadGlobalLeaderboard", "wait 0.1");
        Assert.Contains("Row8Rank: 10\nRow8Name: McPutts\nRow8Value: 0", Show);
    }

    [Fact]
    public void Job17_GrantItem_PutsTheItemInThePlayFabInventory()
    {
        FirstRun();
        PlayerPrefs.SetInt("Stars", 2000);
        Run("tap GUIMainMenu CallLaserShop", "tap com.gm.laser2", "tap PlayfabServerManager GrantItem com.gm.ball7", "wait 0.1");
        List<ItemInstance> items = null;
        PlayFabClientAPI.GetPlayerCombinedInfo(new GetPlayerCombinedInfoRequest { InfoRequestParameters = new GetPlayerCombinedInfoRequestParams { GetUserInventory = true } },
            r => items = r.InfoResultPayload.UserInventory, null);
        Run("wait 0.1");
        Assert.Equal(new[] { "com.gm.laser2", "com.gm.ball7" }, items.Select(i => i.ItemId));
    }

    // ---- the rules the jobs rest on

    [Fact]
    public void ReturningPlayer_PullsNameStatisticsInventoryAndLevelStars_FromPlayFab()
    {
        var server = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
        FirstRun("Ann", server);
        PlayerPrefs.SetInt("Stars", 2000);
        Run("tap GUIMainMenu CallLaserShop", "tap Shop ballButton", "tap com.gm.ball2");
        PlayFabManager.UpdateUserStatistics(new Dictionary<string, int> { ["TotalStars"] = 40 });
        PlayFabManager.UpdateUserData(new Dictionary<string, string> { ["LevelOne_3"] = "2" });
        Run("wait 0.1");
        FirstRun("Ann", server); // a reinstall: fresh prefs, the same device and title
        System.IO.File.Delete(server);
        Run("tap PlayButton");
        Assert.Equal(("Ann", 40, 2), (PlayerPrefs.GetString("PlayerUserName"), Pref("TotalStars"), Pref("LevelOne.003.StarsCount")));
        Assert.Contains("com.gm.ball2", UserInfo.AccessoriesString);
        Assert.Contains("LevelOneStars: 2/243", Show);
    }

    [Fact]
    public void Restore_APaidNoAds_IsHandedBackToTheNextWorld_WithFreshPrefs()
    {
        FirstRun();
        StoreStandIn.PayPurchases = true;
        Run("tap GUIMainMenu CallLaserShop", "tap Shop starButton", "tap com.retro.noads", "wait 0.1");
        Assert.Contains("PopUpTitle: No More Ads!", Show);
        Game.Start();
        Run("wait 3");
        Assert.Equal((1, 0), (Pref("noAds"), Pref("RestoreNum")));
    }

    [Fact]
    public void LoginError_StillReachesTheMainMenu()
    {
        Game.Start(); // Facebook signed in but not linked to PlayFab: the name's login finds no account
        Run("wait 3", "tap FacebookButton", "wait 0.2", "type NameInput Bob", "tap ConfirmButton", "wait 3");
        Assert.False(PlayFabClientAPI.IsClientLoggedIn());
        Assert.StartsWith("scene: MainMenu", Show);
    }
}

// What the game logs (Debug.Log writes to the console) while `run` runs.
static class Logged
{
    public static string While(System.Action run)
    {
        var console = System.Console.Out;
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        try { run(); }
        finally { System.Console.SetOut(console); }
        return log.ToString();
    }
}
