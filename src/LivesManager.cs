using System;
using UnityEngine;

/// <summary>
/// Five lives kept in PlayerPrefs. Infinite lives (a purchase) and a two-hour unlimited period (bought
/// with stars) let the player play without losing any.
/// </summary>
public class LivesManager : MonoBehaviour
{
    public static LivesManager Instance;

    const int MaxLives = 5;

    // The start of the unlimited period, as UTC DateTime ticks, so it survives restarts.
    const string UnlimitedStartKey = "unlimitedLivesStart";

    static readonly TimeSpan UnlimitedPeriod = TimeSpan.FromHours(2);

    int Lives { get { return PlayerPrefs.GetInt("Lives", MaxLives); } }

    void Awake()
    {
        // The first instance becomes the shared one, and any later copy destroys its own object.
        if (!Instance) Instance = this; else Destroy(gameObject);
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// True only inside the two hours after getUnlimitedLives.
    /// </summary>
    bool HasUnlimitedLives()
    {
        long start;
        if (!long.TryParse(PlayerPrefs.GetString(UnlimitedStartKey), out start)) return false;
        return DateTime.UtcNow.Ticks - start < UnlimitedPeriod.Ticks;
    }

    bool LivesAreFree()
    {
        return PlayerPrefs.GetInt("infiniteLives") == 1 || HasUnlimitedLives();
    }

    public bool canPlay()
    {
        return LivesAreFree() || Lives > 0;
    }

    public void looseOneLife()
    {
        if (LivesAreFree()) return;
        PlayerPrefs.SetInt("Lives", Mathf.Max(0, Lives - 1));
        Debug.Log("Lives left: " + Lives);
    }

    public void refillAllLives()
    {
        PlayerPrefs.SetInt("Lives", MaxLives);
    }

    public void getUnlimitedLives()
    {
        PlayerPrefs.SetString(UnlimitedStartKey, DateTime.UtcNow.Ticks.ToString());
    }

    public void getInfiniteLives()
    {
        PlayerPrefs.SetInt("infiniteLives", 1);
    }
}
