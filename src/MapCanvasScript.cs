/*
 * Runs the level-map screen: it shows the star and booster balances, opens shop tabs and
 * leaderboards, and starts a level. Selecting a level icon checks lives first, then shows a
 * loading screen with the player's ball, laser and that level's leaderboard. PlayLevel then loads
 * GamePlay.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapCanvasScript : MonoBehaviour
{
    public static MapCanvasScript Instance;

    [SerializeField]
    private GameObject loadScreen;
    
    [SerializeField]
    private GameObject scrollGameObject;

    [SerializeField]
    private GameObject lowLeaderboard;

    [SerializeField]
    private GameObject shopWindow;

    [SerializeField]
    private GameObject lockedWindow;

    [SerializeField]
    private Text boosterText;

    [SerializeField]
    private Text starText;

    [SerializeField]
    private Text levelNumberText;

    public Text levelName;

    public GameObject[] ballImages;

    public GameObject[] laserImages;

    private void Awake()
    {
        Instance = this;
        // Activated in Awake, so the scroll view is already on before any Start in the scene runs.
        scrollGameObject.SetActive(true);
    }

    private void Start()
    {
        UpdateText();

        // Records the map as the return scene, so the gameplay scene's escape and leave buttons
        // come back here.
        PlayerPrefs.SetString("LeveltoLoad", SceneManager.GetActiveScene().name);
    }

    public void UpdateText()
    {
        starText.text = StoreManager.instance.Stars.ToString();

        if (StoreManager.instance.hasInfiniteBooster())
        {
            boosterText.text = "∞";
        }
        else
        {
            boosterText.text = StoreManager.instance.Boosters.ToString();
        }
       
    }

    /// <summary>
    /// levelNumber only sets the label, because the leaderboard key comes from PlayerPrefs in
    /// LoadingLevel. With no lives left, the lives shop opens instead, and the click is logged
    /// either way.
    /// </summary>
    public void OnIconActivate(int levelNumber)
    {
        if (LivesManager.Instance.canPlay())
        {
            levelNumberText.text = "Level " + levelNumber;
            AudioController.Play("Tween");
            loadScreen.SetActive(true);
            LoadingLevel();  
        }
        else
        {
            LivesShop();
        }
        
        Analytics.CustomEvent("Click_LevelButton");
    }

    private void LoadingLevel()
    {
        // The current ball skin and aim pointer are used as indexes into these arrays, so each
        // must be within its array's length.
        ballImages[UserInfo.CurrentBallSkin].SetActive(true);
        laserImages[UserInfo.CurrentAimPointer].SetActive(true);
        // Uses the same mapName_LevelInt key that GUIControl posts a finish to, so this shows that
        // level's board.
        LevelLeaderboard.Instance.levLeaderID = PlayerPrefs.GetString("mapName") + "_" + PlayerPrefs.GetInt("LevelInt");
        LevelLeaderboard.Instance.ShowLeaderboard();
    }
     
    public void MainMenu()
    {
        AudioController.Play("Button");
        SceneManager.LoadSceneAsync("MainMenu");
        Analytics.CustomEvent("Click_BacktoMainMenu");
    }

    public void CallStarShop()
    {
        TabManagement.instance.starButton();
        AudioController.Play("Tween");
        shopWindow.SetActive(true);
    }

    public void CallBoosterShop()
    {
        TabManagement.instance.boosterButton();
        AudioController.Play("Tween");
        shopWindow.SetActive(true);
    }

    public void LivesShop()
    {
        TabManagement.instance.LivesButton();
        AudioController.Play("Tween");
        shopWindow.SetActive(true);
    }

    public void CallLaserShop()
    {
        TabManagement.instance.LazerButton();
        AudioController.Play("Tween");
        shopWindow.SetActive(true);
    }

    public void CallBallShop()
    {
        TabManagement.instance.ballButton();
        AudioController.Play("Tween");
        shopWindow.SetActive(true);
    }

    public void LeaderBoardOpen(string lbToLoad)
    {
        AudioController.Play("Tween");
        LeaderboardManager.Instance.ShowWindow(lbToLoad);
    }

    public void PlayLevel()
    {
        AudioController.Play("Button");
        // Loads GamePlay asynchronously in place of this scene.
        SceneManager.LoadSceneAsync("GamePlay");
    }

    public void CloseLowLB()
    {
        lowLeaderboard.SetActive(false);
    }

    public void LevelLocked()
    {
        AudioController.Play("Tween");
        lockedWindow.SetActive(true);
    }
}
