/*
 * Plain data holder for the signed-in player; a new instance reads as not connected, with no id,
 * level 0 and empty statistics.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerData
{
    public string id;
    public string name;
    public int level;
    public Dictionary<string, int> statistics;

    //----------------------------------------------------------------------------------

    public PlayerData()
    {
        id = string.Empty;
        name = "Not connected";
        level = 0;
        statistics = new Dictionary<string, int>();
    }

    //----------------------------------------------------------------------------------

    public void UpdateUserData(string id)
    {
        // The id is written to both UserInfo.ID and this instance so the two stay equal.
        UserInfo.ID = id;
        this.id = id;
    }

    //----------------------------------------------------------------------------------

    public void UpdateUserStatistics(Dictionary<string, int> statistics)
    {
        foreach (KeyValuePair<string, int> item in statistics)
        {
            // Each statistic is also written to PlayerPrefs under its own key. The dictionary
            // passed in is kept by reference, not copied.
            PlayerPrefs.SetInt(item.Key, item.Value);
        }
        this.statistics = statistics;
    }
}
