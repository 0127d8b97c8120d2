/*
 * Component whose Start and Game Center login methods are empty, so calling them does nothing.
 */
using UnityEngine;
using PlayFab.ClientModels;
using PlayFab;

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
