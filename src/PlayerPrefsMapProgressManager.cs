/*
 * Stores each level's star count in PlayerPrefs under a key built from the map name and level
 * number.
 */
using UnityEngine;

public class PlayerPrefsMapProgressManager : IMapProgressManager
{
    //------------------------------------------------------------

    private string GetLevelKey(string name, int number)
    {
        // The number is zero-padded to three digits: map LevelOne, level 7 gives
        // LevelOne.007.StarsCount.
        return string.Format(name + ".{0:000}.StarsCount", number);
    }

    //------------------------------------------------------------

    public int LoadLevelStarsCount(string name, int level)
    {
        // Levels with no saved entry read as 0 stars.
        return PlayerPrefs.GetInt(GetLevelKey(name,level), 0);
    }

    //------------------------------------------------------------

    public void SaveLevelStarsCount(string name,int level, int starsCount)
    {
        PlayerPrefs.SetInt(GetLevelKey(name, level), starsCount);
    }
    //------------------------------------------------------------
}
