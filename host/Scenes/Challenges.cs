using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // 3Star_Challenge: ThreeStarControlScript over stages of three holes played inside par. The HUD shows
    // shots, par, the three flags, streak, best and prize; the finish panel the streak, this stage's
    // prize and the next (double up); the life saver and fail panels; the shop and the leaderboard.
    static void ThreeStarChallenge()
    {
        var (hud, score, currency, bottom, save, fail, shop, board) = Challenge("Holes/One1", "Holes/Three3", "Holes/Three1", "Holes/One3", "Holes/Four1", "Holes/Three2");
        var finish = B.Obj("FinishPanel", hud, false);
        B.Text("FinishTitle", finish, "Stage Complete!");
        ThreeStarControlScript t = null;
        B.Button("birdsEyeButton", hud, "Bird's Eye", () => t.birdsEyeButton());
        B.Button("LeaderBoard", hud, "Leaderboard", () => t.LeaderBoard());
        B.Button("KeepStars", finish, "Keep Stars", () => t.KeepStars());
        B.Button("KeepGoing", finish, "Keep Going", () => { finish.SetActive(false); t.KeepGoing(); });
        B.Button("RetryFromFail", fail, "Retry: 50 Stars", () => t.RetryFromFail());
        var amounts = ScriptableObject.CreateInstance<StageAmounts>();
        amounts.winAmount = Enumerable.Range(0, 100).Select(i => 100 * i).ToArray(); // stage N's prize: 100 x N
        t = B.Add<ThreeStarControlScript>(hud, "stageAmountInts", amounts, "SaveContain", save, "finishGO", finish, "failGO", fail,
            "currencyContain", currency, "scoreTextContain", score, "ShopObject", shop, "leaderPanel", board,
            "bestStreakTag", B.Text("BestStreakTag", finish, "New Best Streak!", false).gameObject, "buttonPanel", bottom,
            "shotTextMesh", B.Text("Shots", score, "0"), "levelParText", B.Text("Par", score), "totalStarText", B.Text("TotalStars", currency),
            "flagImages", Enumerable.Range(1, 3).Select(i => B.Text("Flag" + i, score, "flag", false).gameObject).ToArray(),
            "streakIntText", new[] { B.Text("Streak", score), B.Text("FinishStreak", finish), B.Text("FailStreak", fail) },
            "bestText", new[] { B.Text("Best", score), B.Text("FailBest", fail) },
            "prizeIntText", new[] { B.Text("Prize", score), B.Text("FinishPrize", finish) }, "DoubleUpText", B.Text("DoubleUp", finish));
        shop.transform.Find("ShopClose").GetComponent<Button>().onClick.AddListener(t.KillShop);
    }

    // HNO_Challenge: HNOUIControlScript over the par-2 holes, each to be sunk with the first shot.
    static void HNOChallenge()
    {
        var (hud, score, currency, bottom, save, fail, shop, board) = Challenge("Holes/Two1", "Holes/Two3", "Holes/Two2");
        var h = B.Add<HNOUIControlScript>(hud, "SaveContain", save, "failGO", fail, "currencyContain", currency, "scoreTextContain", score,
            "ShopObject", shop, "buttonPanel", bottom, "totalStarText", B.Text("TotalStars", currency),
            "streakIntText", new[] { B.Text("Streak", score), B.Text("FailStreak", fail) }, "bestText", new[] { B.Text("Best", score), B.Text("FailBest", fail) });
        shop.transform.Find("ShopClose").GetComponent<Button>().onClick.AddListener(h.KillShop);
    }

    // What both challenge scenes hold: StarChallengeControl with its holes, the ball and camera rig, the
    // shop, the leaderboard panel, and the HUD whose buttons, named after the methods they call, reach the
    // scene's script on the HUD: the shot buttons and boosters (buttonPanel), store, menu,
    // the life saver panel and the fail panel.
    static (GameObject hud, GameObject score, GameObject currency, GameObject bottom, GameObject save, GameObject fail, GameObject shop, GameObject board) Challenge(params string[] holes)
    {
        B.Add<StarChallengeControl>(B.Obj("StarChallengeControl"), "levels", holes);
        BallsAndCamera();
        var shop = Shop(null);
        var board = LeaderboardPanel();
        var hud = B.Obj("HUD");
        GameObject score = B.Obj("ScoreTextContain", hud), currency = B.Obj("CurrencyContain", hud, false), bottom = B.Obj("BottomPanel", hud),
            save = B.Obj("SaveContain", hud, false), fail = B.Obj("FailPanel", hud, false);
        HitAndBoosters(bottom, hud); // the boosters' script on the HUD hears the ball stop while buttonPanel is hidden
        B.Add<FPSTest>(B.Obj("FPSTest")); // the overlay names the hole in play
        B.Text("SaveTitle", save, "Missed! Use a life saver?");
        B.Text("FailTitle", fail, "Streak over!");
        foreach (var (name, parent, caption) in new[] { ("CallStore", bottom, "Store"), ("CallMainMenu", hud, "Menu"),
            ("LifeSaver", save, "Watch a video to try again"), ("NoThanks", save, "No Thanks") })
            B.Button(name, parent, caption, () => hud.SendMessage(name == "NoThanks" ? "CallMainMenu" : name));
        return (hud, score, currency, bottom, save, fail, shop, board);
    }
}
