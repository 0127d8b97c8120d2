/*
 * Grants a PlayFab item to the current player through the server API and only logs the result.
 * Instance is set in Awake so other scripts can reach it.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.ServerModels;

public class PlayfabServerManager : MonoBehaviour
{

    public static PlayfabServerManager Instance;

    /// <summary>
    /// Static readonly fields: each is one shared collection for the app's lifetime; the references
    /// cannot change, but their contents can.
    /// </summary>
    public static readonly Dictionary<string, string> userStatistics = new Dictionary<string, string>();
    public static readonly List<PlayFab.ServerModels.ItemGrant> playerInventory = new List<PlayFab.ServerModels.ItemGrant>();

    //----------------------------------------------------------------------------------

    void Awake()
    {
        Instance = this;
    }

    //----------------------------------------------------------------------------------

    public void GrantItem(string itemType)
    {
        PlayFab.ServerModels.GrantItemsToUsersRequest grantToPlayerRequest = new PlayFab.ServerModels.GrantItemsToUsersRequest();
        grantToPlayerRequest.ItemGrants = new List<PlayFab.ServerModels.ItemGrant>();
        // The grant targets UserInfo.PlayerData.id, which stays string.Empty until UpdateUserData
        // sets it.
        grantToPlayerRequest.ItemGrants.Add(new PlayFab.ServerModels.ItemGrant { PlayFabId = UserInfo.PlayerData.id, ItemId = itemType });
        // Get the response from PlayFab Call Here
        PlayFabServerAPI.GrantItemsToUsers(grantToPlayerRequest, LogSuccess, LogFailure);

    }
    //---------------------------------------------------------------------------------

    private static void LogSuccess(PlayFab.ServerModels.GrantItemsToUsersResult result)
    {
        // Success is only logged; no local state changes.
        Debug.Log("Player Purchase Success");
    }

    private static void LogFailure(PlayFabError result)
    {
        // Only the error message is logged; the caller gets no failure signal.
        Debug.Log(result.ErrorMessage);
    }
    //----------------------------------------------------------------------------------
}
