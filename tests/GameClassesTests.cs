using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the game's own classes hold, and the public calls no script makes.
[Collection("engine")]
public class GameClassesTests
{
    static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    [Fact]
    public void LivesManager_UnlimitedPeriod_EndsAfterTwoHours()
    {
        EngineHost.Reset();
        var lives = Add<LivesManager>("Lives");
        PlayerPrefs.SetInt("Lives", 0);
        PlayerPrefs.SetString("unlimitedLivesStart", (DateTime.UtcNow - TimeSpan.FromMinutes(119)).Ticks.ToString());
        Assert.True(lives.canPlay());
        PlayerPrefs.SetString("unlimitedLivesStart", (DateTime.UtcNow - TimeSpan.FromMinutes(121)).Ticks.ToString());
        Assert.False(lives.canPlay());
    }

    [Fact]
    public void LevelParPlayerPref_ConvertHolesPar_CopiesOnlyTheLegacyKeysThatExist()
    {
        EngineHost.Reset();
        PlayerPrefs.SetInt("Hole1practicePAR", 5);
        PlayerPrefs.SetInt("HoleA2PAR", 4);
        LevelParPlayerPref.ConvertHolesPar();
        Assert.Equal(5, PlayerPrefs.GetInt("HoleA1PAR"));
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
        Assert.Equal(3, PlayerPrefs.GetInt("HoleA1actualPAR"));
        Assert.Equal(36, Enumerable.Range(1, 9).Sum(i => PlayerPrefs.GetInt("HoleB" + i + "actualPAR")));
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
    }

    [Fact]
    public void BoostersInfo_GetBoosterName_NamesEachBooster()
    {
        Assert.Equal("Chip Ball", BoostersInfo.GetBoosterName(BoostersInfo.BoosterType.chipBall));
        Assert.Equal("Restart", BoostersInfo.GetBoosterName(BoostersInfo.BoosterType.restart));
        Assert.Equal("Speed Boost", BoostersInfo.GetBoosterName(BoostersInfo.BoosterType.speedBoost));
        Assert.Equal("Stop Ball", BoostersInfo.GetBoosterName(BoostersInfo.BoosterType.stopBall));
        Assert.Equal(string.Empty, BoostersInfo.GetBoosterName(BoostersInfo.BoosterType.none));
    }
}
