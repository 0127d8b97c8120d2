/*
 * Names of the PlayFab statistics behind each leaderboard, one global and one weekly per board
 * type. The fields are static but not readonly, so an assignment anywhere changes which statistic
 * LeaderboardManager requests.
 */
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;


public static class LeaderboardInfo
{
    public static string GLOBAL_Stars_LEADERBOARD = "TotalStars";
    public static string WEEKLY_Stars_LEADERBOARD = "WeeklyStars";

    public static string GLOBAL_HNO_LEADERBOARD = "GlobalHNOleaderboard";
    public static string WEEKLY_HNO_LEADERBOARD = "WeeklyHoleleaderboard"; 

    public static string GLOBAL_Three_LEADERBOARD = "GlobalThreeleaderboard"; 
    public static string WEEKLY_Three_LEADERBOARD = "WeeklyThreeleaderboard"; 

    public static string GLOBAL_Obs_LEADERBOARD = "Global_Obs_leaderboard"; 
    public static string WEEKLY_Obs_LEADERBOARD = "Weekly_Obs_leaderboard"; 

}
