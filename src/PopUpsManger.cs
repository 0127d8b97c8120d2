/*
 * Keeps one instance across scene loads, destroying any later copy, and passes show and hide
 * requests on to a single PopUpWindow, logging each title it shows.
 */
using System;
using UnityEngine;

public class PopUpsManger : MonoBehaviour
{
    public static PopUpsManger Instance;

    [SerializeField] private PopUpWindow popUpWindow;

    void Awake()
    {
        if (!Instance) Instance = this; else Destroy(gameObject);
        DontDestroyOnLoad(gameObject);
    }

    public void ShowPopUp(PopUpWindow.Info info, Action<PopUpWindow.Result> callback)
    {
        Debug.Log("PopUp: " + info.title);
        popUpWindow.Show(info, callback);
    }

    // Hides the popup with no answer.
    public void HidePopUp()
    {
        popUpWindow.Hide();
    }
}
