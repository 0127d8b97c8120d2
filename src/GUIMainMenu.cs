/*
 * Handles the main-menu buttons: the play and challenge animations, shop tabs, leaderboards,
 * cross-promotion, purchase restore and external links, with Unity Analytics events for most
 * clicks. Start records this scene as the return scene and, once Tapdaq is initialised, preloads
 * the cross-promo interstitial and the rewarded video. A shared tap counter gates two hidden
 * actions.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using Tapdaq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GUIMainMenu : MonoBehaviour
{
    public static GUIMainMenu Instance;

    [SerializeField]
    private GameObject ShopWindow;

    [SerializeField]
    private Text starText;

    [SerializeField]
    private Text crossPromoBadge;

    [SerializeField]
    private GameObject leaderPanel;

    [SerializeField]
    private Animator closeMainAnimation;
    
    private int clickNumber;
    private static PlayerData playerData;
    
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // GUIControl reads these keys, so the gameplay scene's escape and leave buttons return
        // here and its level key starts with MainMenu.
        PlayerPrefs.SetString("mapName", "MainMenu");
        PlayerPrefs.SetString("LeveltoLoad", SceneManager.GetActiveScene().name);
        UpdateText();

        // Nothing is preloaded when Tapdaq reports that it is not initialised.
        if (!AdManager.IsInitialised()) return;

            if (AdManager.IsInterstitialReady("crosspromo") == false) AdManager.LoadInterstitial("crosspromo");

            if (AdManager.IsRewardedVideoReady("newrewarded") == false) AdManager.LoadRewardedVideo("newrewarded");
        
    }

    public void UpdateText()
    {
        starText.text = StoreManager.instance.Stars.ToString();
    }

    public void playButton()
    {
        closeMainAnimation.Play("Close");
        // Clears NumberToLoad and sets the match mode to single player. Apart from these, the
        // Close animation is the only effect.
        PlayerPrefs.DeleteKey("NumberToLoad");
        MatchInfo.LastModeType = MatchInfo.ModeType.SinglePlayer;
    }

    public void OpenCenterButton()
    {
        closeMainAnimation.Play("Open");
    }
    
    public void multiButton()
    {
        Analytics.CustomEvent("Click_MultiPlayer");
    }

    public void playChallenges()
    {
        closeMainAnimation.Play("Close");
        Analytics.CustomEvent("Click_Challenges");
    }

    /// <summary>
    /// Runs only through StartCoroutine. After two seconds it opens the star tab of the shop and
    /// hides the current popup.
    /// </summary>
    public IEnumerator FailToStore()
    {
        yield return new WaitForSeconds(2f);
        CallStarShop();
        PopUpsManger.Instance.HidePopUp();
    }

    private void CallStarShop()
    {
        TabManagement.instance.starButton();
        AudioController.Play("Tween");
        ShopWindow.SetActive(true);

        Analytics.CustomEvent("Click_Store", new Dictionary<string, object>
        {
            {"Sender", "Stars"}
        });
    }

    public void CallLaserShop()
    {
        AudioController.Play("Tween");
        TabManagement.instance.LazerButton();
        ShopWindow.SetActive(true);

        Analytics.CustomEvent("Click_Store", new Dictionary<string, object>
        {
            {"Sender", "Lasers"}
        });
    }

    public void LeaderBoardOpen(string lbToLoad)
    {
        AudioController.Play("Tween");
        leaderPanel.SetActive(true);
        LeaderboardManager.Instance.ShowWindow(lbToLoad);
    }

    public void CallCrossPromo()
    {
        AudioController.Play("Button");
        // Shows the cross-promo interstitial tagged xpromo when it is ready, and otherwise an OK
        // popup with an empty callback. The click event is logged either way.
        if (AdManager.IsInterstitialReady("crosspromo"))
        {
            PlayerPrefs.SetString("AdZone", "xpromo");
            AdManager.ShowInterstitial("crosspromo");
        }

        else
        {
            PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
            {
                description = "Nothing Important to see here people. Check back again soon!",
                title = "No News",
                type = PopUpWindow.Type.ok
            }, result =>
            {
                
            });
        }

        Analytics.CustomEvent("Click_CrossPromo");
    }

    public void RestorePurchase()
    {
        AudioController.Play("Button");
        // Writes 0 to RestoreNum before restoring; GUIControl.BuyNoAds writes 1 before buying.
        PlayerPrefs.SetInt("RestoreNum", 0);
        Purchaser.instance.RestorePurchases();
    }

    private void OnEnable()
    {
        TDCallbacks.AdAvailable += OnAdAvailable;
    }

    private void OnDisable()
    {
        TDCallbacks.AdAvailable -= OnAdAvailable;
    }

    private void OnAdAvailable(TDAdEvent e)
    {
        // Only a cross-promo ad becoming available sets the badge to 1, and other tags are
        // ignored.
        if (e.tag == "crosspromo")
            crossPromoBadge.text = "1";
    }

    public void SettingStars()
    {
        // clickNumber is shared with ResetStars, so taps on either button count toward nine. After
        // that, each tap here credits 50000 stars unless StarsGiven exists, so the grant happens
        // only once.
        if (clickNumber < 9)
        {
            clickNumber++;
            print(clickNumber);
        }
        else
        {
            if (PlayerPrefs.HasKey("StarsGiven")) return;

            StoreManager.instance.CreditBalance("Stars", 50000);
            PlayerPrefs.SetInt("StarsGiven", 1);
            UpdateText();
        }
    }

    public void ResetStars()
    {
        if (clickNumber < 9)
        {
            clickNumber++;
            print(clickNumber + "restar");
        }
        else
        {
            // After nine counted taps, each further tap opens Tapdaq's mediation debugger.
            AdManager.LaunchMediationDebugger();
        }
        
    }

    public void RateGame()
    {
        AudioController.Play("Button");
        Application.OpenURL("market://details?id=golf.gm.retro");
    }

    public void LikeUs()
    {
        Application.OpenURL("https://m.facebook.com/ZenreDor");
        Analytics.CustomEvent("Click_LikeUsFB");
    }
}
