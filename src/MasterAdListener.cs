/*
 * Persistent object that sets up AdManager, clears the cbAdTrigger flag, and reacts to each Tapdaq
 * ad-closed event. The reaction depends on the AdZone string saved in PlayerPrefs: load the next
 * or retry scene, resume a mode after a life saver, spin the fortune wheel, or credit reward stars
 * or boosters with a popup. It survives scene loads, so the handler keeps running after it changes
 * scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using Tapdaq;

public class MasterAdListener : MonoBehaviour
{



    // Use this for initialization
    void Awake()
    {
        AdManager.Init();

        PlayerPrefs.SetInt("cbAdTrigger", 0);

        DontDestroyOnLoad(gameObject);
    }

    private void OnEnable()
    {
        // While this object is enabled, the handler runs for every ad close.
        TDCallbacks.AdClosed += OnAdClosed;
    }

    #region AdClosedHandler

    void OnAdClosed(TDAdEvent e)
    {
        Debug.Log("The On Ad Close Function is Working");
        // LeveltoLoad is read up front, but only the endoflevel and skiplevel zones use it.
        string DesiredLevel = PlayerPrefs.GetString("LeveltoLoad");

        // An unknown or missing AdZone matches no case and does nothing.
        switch (PlayerPrefs.GetString("AdZone"))
        {
            case "endoflevel":
                PlayerPrefs.SetInt("cbAdTrigger", 0);
                SceneManager.LoadScene(DesiredLevel);
                break;
            case "retrylevel":
                PlayerPrefs.SetInt("cbAdTrigger", 0);
                SceneManager.LoadScene("GamePlay");
                break;
            // Only skiplevel sets cbAdTrigger to 1; endoflevel and retrylevel reset it to 0.
            case "skiplevel":
                SceneManager.LoadScene(DesiredLevel);
                PlayerPrefs.SetInt("cbAdTrigger", 1);
                break;
            case "lifesaverHNO":
                HNOUIControlScript.Instance.RestartFromAd();
                break;
            case "lifesaverthree":
                ThreeStarControlScript.Instance.RestartFromAd();
                break;
            case "wheelspin":
                FortuneWheelManager.Instance.TurnWheelForCoins();
                break;
            case "freestars":
                AudioController.Play("Reward");
                Debug.Log("the rewarded zone is stars");
                StoreManager.instance.CreditBalance("Stars", 25);
                GUIMainMenu.Instance.UpdateText();

                PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info()
                {
                    description = "You Just Received 25 Free Stars. Putt on Player!",
                    title = "Free Stars",
                    type = PopUpWindow.Type.ok
                }, result =>
                {
                });
                break;
            case "freeboosters":
                Debug.Log("the rewarded zone is stars");
                AudioController.Play("Reward");
                StoreManager.instance.CreditBalance("Boosters", 3);

                PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info()
                {
                    description = "Would Just Received 3 Free Boosters. The Course is waiting!",
                    title = "Free Boosters",
                    type = PopUpWindow.Type.ok
                }, result =>
                {
                });
                break;
        }
    }
    #endregion
}
