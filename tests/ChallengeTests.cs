using System.Linq;
using Tapdaq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 29-30 (the three-star and Hole 'N One challenges) through the host's scenes and a player's commands,
// then the streak, best and prize rules and the life saver and retry branches.
[Collection("engine")]
public class ChallengeTests
{
    static string Run(params string[] lines) => string.Concat(lines.Select(Commands.Execute));
    static GameObject Obj(string name) => EngineHost.AllObjects.FirstOrDefault(o => o && o.name == name);
    static bool Shown(string name) => Obj(name) is GameObject o && o.activeInHierarchy;
    static string Text(string name) => Obj(name).GetComponent<Text>().text;
    static string Hole => Level.Instance.levName;

    // A new player at the main menu, prefs as earlier play left them, then the challenge its menu button loads.
    static void Challenge(string button, params (string key, int value)[] prefs)
    {
        Game.Start();
        Run("wait 3", "type NameInput Tester", "tap ConfirmButton", "wait 4");
        foreach (var (k, v) in prefs) PlayerPrefs.SetInt(k, v);
        Run("tap ChallengesButton", "tap " + button, "wait 0.5");
    }

    // Two taps on the hit button, `hold` seconds of power bar between (1 s rolls about 6, short shots stop short).
    static void Shoot(float hold) => Run("tap HitButton", $"wait {hold}", "tap HitButton", "wait 6");
    static void Misses(int shots) { for (int i = 0; i < shots; i++) Shoot(0.1f); }

    // The stage's three holes, straight ahead at 6, 6 and 8 (One1, Three3, Three1) or 12, 9, 8 (One3, Four1, Three2).
    static void Stage(params float[] holds) { foreach (var h in holds) Shoot(h); }

    [Fact]
    public void Job29_ThreeStar_StageInsidePar_MissAtPar_LifeSaver_Retry()
    {
        Challenge("ThreeStarButton");
        Assert.Equal(("One1", "3", "100"), (Hole, Text("Par"), Text("Prize")));
        Shoot(1);
        Assert.True(Shown("Flag1") && !Shown("Flag2"));
        Assert.Equal("Three3", Hole);                          // the next hole of the stage
        Stage(1, 1.4f);
        Assert.True(Shown("FinishPanel") && Shown("BestStreakTag") && Obj("Flag3").activeSelf);
        Assert.Equal(("1", "100", "200"), (Text("FinishStreak"), Text("FinishPrize"), Text("DoubleUp")));
        Assert.Equal(1, PlayerPrefs.GetInt("GLOBAL_Three_LEADERBOARD"));
        var cup = Object.FindObjectOfType<TriggerControl>();   // the ball enters the last cup again
        Assert.DoesNotContain("Exception", Logged.While(() => cup.SendMessage("OnTriggerEnter", BallsManager.MyBall.GetComponent<Collider>())));
        Assert.Equal("1", Text("FinishStreak"));

        Run("tap KeepGoing", "wait 2.5");                      // stage 2: prize 200, flags down, hole One3 (par 4)
        Assert.Equal(("One3", "4", "200", "1", "1"), (Hole, Text("Par"), Text("Prize"), Text("Streak"), Text("Best")));
        Assert.False(Shown("FinishPanel") || Obj("Flag1").activeSelf);
        Run("tap CallStore");
        Assert.True(Shown("BoosterTab") && Shown("TotalStars") && !Shown("Par"));
        Run("tap ShopClose");
        Assert.True(!Shown("ShopWindow") && Shown("Par"));

        Misses(4);                                             // par reached, the ball out: the life saver
        Assert.True(Shown("SaveContain") && Shown("TotalStars"));
        Run("tap LifeSaver", "wait 0.1");                      // an ad is ready: watched, then the hole again
        Assert.Equal(("lifesaverthree", false), (PlayerPrefs.GetString("AdZone"), AdManager.IsRewardedVideoReady("newrewarded")));
        Assert.False(Shown("SaveContain"));
        Assert.Equal(("0", new Vector3(0, 0.35f, 0)), (Text("Shots"), BallsManager.MyBall.transform.position));
        Misses(4);                                             // the second miss ends the streak
        Assert.True(Shown("FailPanel") && !Shown("BottomPanel"));
        Assert.Equal(("1", "1"), (Text("FailStreak"), Text("FailBest")));
        Run("tap LeaderBoard", "wait 0.5");
        Assert.Equal("Three Star Streak", Text("BoardType"));
        Assert.Equal("1", Text("Row1Value"));                  // the streak sent to PlayFab
        Run("tap LeaderboardClose", "tap RetryFromFail", "wait 0.5");
        Assert.Equal((50, "0", "One1"), (PlayerPrefs.GetInt("Stars"), Text("Streak"), Hole));
    }

    [Fact]
    public void Job30_HoleInOne_StreakAndNextHole_MissLifeSaverOnce_ThenFail()
    {
        Challenge("HNOButton");
        Assert.Equal("Two1", Hole);
        Shoot(0.8f);                                           // in with the first shot
        Assert.Equal(("1", "1", "Two3"), (Text("Streak"), Text("Best"), Hole));
        Assert.Equal(1, PlayerPrefs.GetInt("GLOBAL_HNO_LEADERBOARD"));

        Shoot(0.3f);                                           // short: a miss
        Assert.True(Shown("SaveContain"));
        Run("tap LifeSaver", "wait 0.1");
        Assert.False(Shown("SaveContain"));
        Assert.Equal(new Vector3(0, 0.35f, 0), BallsManager.MyBall.transform.position);
        Assert.Equal("Two3", Hole);                            // the same hole again
        Shoot(0.3f);
        Assert.True(Shown("FailPanel") && !Shown("SaveContain") && !Shown("HitButton"));
        Assert.Equal(("1", "1"), (Text("FailStreak"), Text("FailBest")));
        Run("tap CallMainMenu", "wait 0.5", "tap LevelProgress RecalculateStats");
        Assert.Equal("1", Text("HNOStreak"));                  // the menu's stats read the best
        Run("tap GUIMainMenu LeaderBoardOpen HNO", "wait 0.5");  // the streak reached PlayFab's board
        Assert.Equal(("Hole 'N One Streak", "1"), (Text("BoardType"), Text("Row1Value")));
    }

    [Fact]
    public void StreakBestAndPrize_BestKeptUntilBeaten_PrizeClimbsByStage_KeepStarsBanksIt_LifeSaverAndRetryBranches()
    {
        // Three-star: a stored best of 5 is kept and shown while the streak is below it.
        Challenge("ThreeStarButton", ("GLOBAL_Three_LEADERBOARD", 5));
        Stage(1, 1, 1.4f);
        Run("tap KeepGoing", "wait 2.5");
        Stage(1.2f, 1.6f, 1.4f);
        Assert.Equal(("2", "200", "300", "5"), (Text("FinishStreak"), Text("FinishPrize"), Text("DoubleUp"), Text("Best")));
        Assert.False(Shown("BestStreakTag"));
        Assert.Equal(5, PlayerPrefs.GetInt("GLOBAL_Three_LEADERBOARD"));
        Run("tap KeepStars", "wait 0.5");                      // this stage's prize banked, then "start over?"
        Assert.Equal((300, "0"), (PlayerPrefs.GetInt("Stars"), Text("FinishPrize")));
        Assert.Contains("PopUpTitle: Retry?", Commands.Show());
        Run("tap NoButton", "wait 0.2");
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        // Three-star with no video ready: the life saver is free; a retry with too few stars opens the store.
        Run("tap ChallengesButton", "tap ThreeStarButton", "wait 0.5");
        AdManager.ShowRewardVideo("newrewarded");              // the video used up
        Run("wait 0.1");
        Misses(3);
        Run("tap LifeSaver");
        Assert.Equal((false, "0"), (Shown("SaveContain"), Text("Shots")));
        Misses(3);
        PlayerPrefs.SetInt("Stars", 20);
        Run("tap RetryFromFail");                              // too few stars: the store instead
        Assert.Contains("PopUpTitle: Out of Stars?", Commands.Show());
        Run("wait 2");
        Assert.True(Shown("ShopWindow") && Shown("StarTab") && !Shown("PopUpWindow"));
        Assert.Equal("3Star_Challenge", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        // Hole 'N One: the streak starts at 0 each run; the best is kept.
        PlayerPrefs.SetInt("GLOBAL_HNO_LEADERBOARD", 3);
        EngineHost.LoadScene("HNO_Challenge"); Run("wait 0.5");
        Shoot(0.8f);
        Assert.Equal(("1", "3"), (Text("Streak"), Text("Best")));
        EngineHost.LoadScene("HNO_Challenge"); Run("wait 0.5");
        Assert.Equal(("0", "3"), (Text("Streak"), Text("Best")));
        Assert.Equal(3, PlayerPrefs.GetInt("GLOBAL_HNO_LEADERBOARD"));
    }
}
