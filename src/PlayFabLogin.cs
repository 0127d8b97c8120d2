using UnityEngine;
using GameSparks.Api.Requests;
using PlayFab.ClientModels;
using GameSparks.Core;
using PlayFab;
using PlayFab.Json;
using Prime31;

public class PlayFabLogin : MonoBehaviour
{
    // Use this for initialization
    public void Start()
    {
    }

    public void LogInWithGameCenter()
    {
        
    }
}
