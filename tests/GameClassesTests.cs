using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules the game's own classes hold (issue 3), and the public calls no script makes.
[Collection("engine")]
public class GameClassesTests
{
    static T Set<T>(T target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        return target;
    }

    static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    [Fact]
    public void StoreManager_KeepsBalancesInPlayerPrefs_WithAZeroFloor_AndStaysAlone()
    {
        EngineHost.Reset();
        var store = Add<StoreManager>("Store");
        store.CreditBalance("Stars", 100);
        store.CreditBalance("Boosters", 10);
        store.DebitBalance("Stars", 30);
        store.DebitBalance("Boosters", 3);
        Assert.Equal(70, store.Stars);
        Assert.Equal(7, store.Boosters);
        Assert.Equal(70, PlayerPrefs.GetInt("Stars"));

        store.DebitBalance("Stars", 500);
        store.DebitBalance("Boosters", 8);
        Assert.Equal(0, store.Stars);
        Assert.Equal(0, PlayerPrefs.GetInt("Boosters"));

        Assert.False(store.hasInfiniteBooster());
        PlayerPrefs.SetInt("infiniteBoosters", 1);
        Assert.True(store.hasInfiniteBooster());

        var copy = Add<StoreManager>("Store copy");
        EngineHost.RegisterScene("GameClassesTests_Empty", () => { });
        EngineHost.LoadScene("GameClassesTests_Empty");
        EngineHost.Step();
        Assert.True(copy == null);
        Assert.True(store != null);
        Assert.Same(store, StoreManager.instance);
    }

    [Fact]
    public void LivesManager_FiveLives_InfiniteAndTwoHourUnlimitedPeriods_AndExpiry()
    {
        EngineHost.Reset();
        var lives = Add<LivesManager>("Lives");
        Assert.True(lives.canPlay());
        lives.looseOneLife();
        lives.looseOneLife();
        Assert.Equal(3, PlayerPrefs.GetInt("Lives"));

        // Inside the two hours no life is taken, and play goes on with none left.
        lives.getUnlimitedLives();
        lives.looseOneLife();
        Assert.Equal(3, PlayerPrefs.GetInt("Lives"));
        PlayerPrefs.SetInt("Lives", 0);
        Assert.True(lives.canPlay());
        EngineHost.Run(1f);
        Assert.True(lives.canPlay());

        // Aged past two hours it has expired; a start in the future does not count either.
        PlayerPrefs.SetString("unlimitedLivesStart", (DateTime.UtcNow - TimeSpan.FromMinutes(119)).Ticks.ToString());
        Assert.True(lives.canPlay());
        PlayerPrefs.SetString("unlimitedLivesStart", (DateTime.UtcNow - TimeSpan.FromMinutes(121)).Ticks.ToString());
        Assert.False(lives.canPlay());
        PlayerPrefs.SetString("unlimitedLivesStart", (DateTime.UtcNow + TimeSpan.FromHours(5)).Ticks.ToString());
        Assert.False(lives.canPlay());

        lives.refillAllLives();
        for (int i = 0; i < 6; i++) lives.looseOneLife();
        Assert.Equal(0, PlayerPrefs.GetInt("Lives"));
        Assert.False(lives.canPlay());

        lives.refillAllLives();
        lives.getInfiniteLives();
        Assert.Equal(1, PlayerPrefs.GetInt("infiniteLives"));
        lives.looseOneLife();
        Assert.Equal(5, PlayerPrefs.GetInt("Lives"));
        PlayerPrefs.SetInt("Lives", 0);
        Assert.True(lives.canPlay());
    }

    [Fact]
    public void PopUps_ShowTheButtonsOfTheirType_AndAnswerOnce()
    {
        EngineHost.Reset();
        var window = new GameObject("PopUp");
        window.SetActive(false);
        var popUp = window.AddComponent<PopUpWindow>();
        Func<string, GameObject> child = n => { var g = new GameObject(n); g.transform.SetParent(window.transform); return g; };
        var title = child("Title").AddComponent<Text>();
        var description = child("Description").AddComponent<Text>();
        GameObject ok = child("Ok"), yes = child("Yes"), no = child("No");
        Set(popUp, "titleText", title);
        Set(popUp, "descriptionText", description);
        Set(popUp, "okButton", ok);
        Set(popUp, "yesButton", yes);
        Set(popUp, "noButton", no);
        var manager = Set(Add<PopUpsManger>("PopUps"), "popUpWindow", popUp);
        Assert.Same(manager, PopUpsManger.Instance);

        var answers = new System.Collections.Generic.List<PopUpWindow.Result>();
        Action<PopUpWindow.Type> show = type => manager.ShowPopUp(new PopUpWindow.Info { title = "T" + type, description = "D" + type, type = type }, answers.Add);
        Func<bool[]> buttons = () => new[] { ok.activeSelf, yes.activeSelf, no.activeSelf };

        show(PopUpWindow.Type.none);
        Assert.True(window.activeSelf);
        Assert.Equal("Tnone", title.text);
        Assert.Equal("Dnone", description.text);
        Assert.Equal(new[] { false, false, false }, buttons());
        manager.HidePopUp();
        Assert.False(window.activeSelf);
        Assert.Empty(answers);

        show(PopUpWindow.Type.ok);
        Assert.Equal(new[] { true, false, false }, buttons());
        popUp.YesPressed();
        Assert.False(window.activeSelf);
        Assert.Equal(new[] { PopUpWindow.Result.yes }, answers);
        popUp.YesPressed();
        Assert.Single(answers);

        show(PopUpWindow.Type.yesNo);
        Assert.Equal(new[] { false, true, true }, buttons());
        popUp.NoPressed();
        Assert.Equal(PopUpWindow.Result.no, answers.Last());

        // The popup is hidden before the answer, so the answer may show the next one.
        manager.ShowPopUp(new PopUpWindow.Info { title = "First", type = PopUpWindow.Type.yesNo }, r => show(PopUpWindow.Type.ok));
        popUp.YesPressed();
        Assert.True(window.activeSelf);
        Assert.Equal("Tok", title.text);
    }

    [Fact]
    public void LevelParPlayerPref_ConvertHolesPar_CopiesOnlyTheLegacyKeysThatExist()
    {
        EngineHost.Reset();
        PlayerPrefs.SetInt("Hole1practicePAR", 5);
        PlayerPrefs.SetInt("Hole9gPAR", 2);
        PlayerPrefs.SetInt("HoleA2PAR", 4);
        LevelParPlayerPref.ConvertHolesPar();
        Assert.Equal(5, PlayerPrefs.GetInt("HoleA1PAR"));
        Assert.Equal(2, PlayerPrefs.GetInt("HoleI9PAR"));
        Assert.Equal(4, PlayerPrefs.GetInt("HoleA2PAR"));
        Assert.False(PlayerPrefs.HasKey("HoleB1PAR"));
        Assert.True(PlayerPrefs.HasKey("Hole1practicePAR"));
    }

    [Fact]
    public void LevelParPlayerPref_SetPlayerPrefs_WritesEveryCoursePar()
    {
        EngineHost.Reset();
        PlayerPrefs.SetInt("HoleA1actualPAR", 9);
        LevelParPlayerPref.SetPlayerPrefs();
        Func<string, int> course = prefix => Enumerable.Range(1, 9).Sum(i => PlayerPrefs.GetInt(prefix + i + "actualPAR"));
        Assert.Equal(3, PlayerPrefs.GetInt("HoleA1actualPAR"));
        Assert.Equal(36, course("HoleB"));
        Assert.Equal(31, course("EasyD"));
        Assert.Equal(36, course("HardD"));
        Assert.Equal(6, PlayerPrefs.GetInt("HardF6actualPAR"));
        Assert.False(PlayerPrefs.HasKey("HoleA1PAR"));
    }

    [Fact]
    public void MyExtensions_Roundup_RoundsHalvesAwayFromZero()
    {
        var v = new Vector3(0.25f, -0.25f, 1.234f);
        var r = v.Roundup(1);
        Assert.Equal(0.3f, r.x, 5);
        Assert.Equal(-0.3f, r.y, 5);
        Assert.Equal(1.2f, r.z, 5);
        Assert.Equal(0.25f, v.x);
    }

    [Fact]
    public void BoostersInfo_GetBoosterName_NamesEachBooster()
    {
        Assert.Equal("Chip Ball", BoostersInfo.GetBoosterName(BoostersInfo.BoosterType.chipBall));
        Assert.Equal("Restart", BoostersInfo.GetBoosterName(BoostersInfo.BoosterType.restart));
        Assert.Equal("Speed Boost", BoostersInfo.GetBoosterName(BoostersInfo.BoosterType.speedBoost));
        Assert.Equal("Stop Ball", BoostersInfo.GetBoosterName(BoostersInfo.BoosterType.stopBall));
        Assert.Equal(string.Empty, BoostersInfo.GetBoosterName(BoostersInfo.BoosterType.none));
        Assert.Equal(string.Empty, BoostersInfo.GetBoosterName(BoostersInfo.BoosterType.used));
    }
}
