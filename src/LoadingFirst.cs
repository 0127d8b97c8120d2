/*
 * Initializes GameAnalytics, waits two seconds, then loads the Loading scene. Start runs this as a
 * coroutine, so the wait does not block the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class LoadingFirst : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadLoading());
    }

    IEnumerator LoadLoading()
    {
        GameAnalytics.Initialize();
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("Loading");
    }
}
