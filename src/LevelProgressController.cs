using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System.Collections;
using PlayFab;
using UnityEngine.SceneManagement;
using System;
using GameAnalyticsSDK;

/// <summary>
/// Exposed through Instance, which Awake overwrites, so only the most recently awoken controller is
/// reachable.
/// </summary>
public class LevelProgressController : MonoBehaviour
{
    public static LevelProgressController Instance;

    [SerializeField] private RewardSystem _rewardData;      // This is all the information being stored for the player
    [SerializeField] private GameObject _congratsWindow;    // The congratulations window shown whenever the level of the player is upped
    [SerializeField] private Text _congratsMessage;         // The message being displayed in the Congratulations window
    [SerializeField] private Text _starsRewardMessage;      // The message being displayed in the congratulations window telling the users amount of stars they won
    [SerializeField] private Text _connectStatus;           // The facebook connect status button telling users to connect or share, depending on connnected state
    public Text _profileUsernameInfo;    
    [SerializeField] private Text _profileStarInfo;         // The faceboook post screen shot text telling the level of the player
    [SerializeField] private Text _totalStarsWonText;       // The facebook post screen shot text showing how many stars have been won by the player
    [SerializeField] private Text _levelsCompletedText;     // The facebook post screen shot text showing how many levels the player has passed
    [SerializeField] private Text _holeInOneStreakText;     // The facebook post screen shot text showing the high score of hole in one streaks
    [SerializeField] private Text _threeStarStreakText;     // The facebook post screen shot text showing the high score of three star streaks
    [SerializeField] private Image _profilePictureInfo;     // The profile  picture being displayed in the facebook post screen shot

    IMapProgressManager _mapProgressManager = new PlayerPrefsMapProgressManager();

    private int CurrentLevel
    {
        get
            
        {
            // Defaults to 1 when unset; LevelProgressMap reads and writes the same key, so both
            // share one stored level.
            return PlayerPrefs.GetInt("LP_CurrentLevel", 1);

        }
        set
        {
            PlayerPrefs.SetInt("LP_CurrentLevel", value);

        }
    }
    /// <summary>
    /// Total XP needed to reach the current level. Example: spans 50, 100, 150 at level 1 give 50.
    /// </summary>
    private float LevelMinPoints
    {
        get
        {
            int temp = 0;
            for (int i = 0; i < CurrentLevel; i++)
            {
                temp = temp + _rewardData._requiredXPPerLevel[i];
            }
            return temp; 
        }
    }
    /// <summary>
    /// Total XP needed to finish the current level; with the same spans at level 1 this is 150.
    /// Throws once CurrentLevel reaches the array length.
    /// </summary>
    private float LevelMaxPoints
    {
        get
        {
            int temp = 0;
            for (int i = 0; i <= CurrentLevel; i++)
            {
                temp = temp + _rewardData._requiredXPPerLevel[i];
            }
            return temp;
        }
    }

    private float CurrentPoints
    {
        get { return PlayerPrefs.GetInt("XPoints"); }
    }
    private float CurrentProgress
    {
        get;
        set;
    }

    private float LevelsPassed
    {
        get; set;
    }

    private void Awake()
    {
        Instance = this;
    }
    void OnEnable()
    {
        // Paired with the removal in OnDisable so an inactive controller gets no profile updates.
        FacebookController.OnInfoUpdate += RefreshFields;
    }
    void OnDisable()
    {
        FacebookController.OnInfoUpdate -= RefreshFields;
    }
    // Recalculates the level and refreshes the fields at the start of opening the game scene when logged in
    void Start()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            RecalculateLevel();
            RefreshFields();
        }
    }


    // Completes the following funbctions whenever "RecalculateLevel is called"
    public void RecalculateLevel()
    {
        // Fraction of the current level done: 120 XP between 50 and 150 gives 0.7; XP at or above
        // the maximum clamps to 1.
        CurrentProgress = Mathf.Clamp01((CurrentPoints - LevelMinPoints) / (LevelMaxPoints - LevelMinPoints));

        // Raises at most one level per call; XP spanning several levels is consumed one
        // congratulations window at a time through CloseCongratsWindow.
        if(Mathf.Approximately(CurrentProgress,1f) )
        {
            // Runs before the increment, so the window shows the level just completed and its
            // reward entry, the same one credited below.
            ShowCongratsWindow();
            GameAnalytics.NewDesignEvent("LevelUp", CurrentLevel);
            CurrentLevel += 1;
            PlayerPrefs.SetInt("PlayerLevel", CurrentLevel);
            Debug.Log("the current level is " + CurrentLevel.ToString());
            // After the increment, CurrentLevel - 1 is the level just completed.
            StoreManager.instance.CreditBalance("Stars", _rewardData._starRewards[CurrentLevel - 2]);
        }
    }
    public void RecalculateStats()
    {
        print("recal stats");
        // Counts each map's stages from stage 1 up to the first with zero stars; later starred
        // stages are not counted. Example: stars 3, 2, 0, 3 give 2.
        LevelsPassed = 0;
        //Loops through all the levels and counts the passed stages
        for (int i = 1; i <= _rewardData._levelOneAmount; i++)
        {
            int loadedStars;

             loadedStars = _mapProgressManager.LoadLevelStarsCount("LevelOne", i); // Check level one first then the other levels

            if (loadedStars == 0)
            {
                break;
            }
            LevelsPassed = LevelsPassed + 1;
        }

        for (int i = 1; i <= _rewardData._levelTwoAmount; i++)  // Loops through all the levels and counts the passed stages
        {
            int loadedStars;

            loadedStars = _mapProgressManager.LoadLevelStarsCount("LevelTwo", i);
            if (loadedStars == 0)
            {
                break;
            }
            LevelsPassed = LevelsPassed + 1;
        }
        for (int i = 1; i <= _rewardData._levelThreeAmount; i++) // Loops through all the levels and counts the passed stages
        {
            int loadedStars;

            loadedStars = _mapProgressManager.LoadLevelStarsCount("LevelThree", i);
            if (loadedStars == 0)
            {
                break;
            }
            LevelsPassed = LevelsPassed + 1;

        }
        for (int i = 1; i <= _rewardData._levelFourAmount; i++) // Loops through all the levels and counts the passed stages
        {
            int loadedStars;

            loadedStars = _mapProgressManager.LoadLevelStarsCount("LevelFour", i);
            if (loadedStars == 0)
            {
                break;
            }
            LevelsPassed = LevelsPassed + 1;
        }

        // When not logged in the label is left unchanged.
        if(FB.IsLoggedIn)
        {
            _connectStatus.text = "Share Stats!";
                
        }

        // Stats missing from PlayerPrefs display as 0.
        int cachedTotalStars = PlayerPrefs.GetInt("TotalStars");
        _totalStarsWonText.text = cachedTotalStars.ToString();

        int holeInOneStreak = PlayerPrefs.GetInt("GLOBAL_HNO_LEADERBOARD");
        _holeInOneStreakText.text = holeInOneStreak.ToString();

        int threeStarStreak = PlayerPrefs.GetInt("GLOBAL_Three_LEADERBOARD");
        _threeStarStreakText.text = threeStarStreak.ToString();
        _levelsCompletedText.text = LevelsPassed.ToString();   
    }

    public void ShowCongratsWindow()
    {
        _congratsMessage.text = CurrentLevel.ToString();
        _starsRewardMessage.text = _rewardData._starRewards[CurrentLevel - 1].ToString() + " Stars";
        AudioController.Play("Reward");
        _congratsWindow.SetActive(true);
    }
    public void CloseCongratsWindow()
    {
        // Rechecks so any further level the XP already covers opens the window again.
        RecalculateLevel();
        UpdateText();
    }

    // Runs updatefunctions when delegate presses the fb connect button
    void RefreshFields()
    {
        _profileUsernameInfo.text = UserInfo.UserName;
        _profilePictureInfo.sprite = AvatarController.Instance.Avatar;
        _profileStarInfo.text = CurrentLevel.ToString();
     
        Debug.Log("the current progress is " + CurrentProgress.ToString());
    }

    // Completes the following functions whenever "LoginToFacebook is called"
    public void LoginToFacebook()
    {
        // The first press only logs in; sharing happens on a press once logged in.
        if (!FB.IsLoggedIn) // If a user is not logged in play the following
        {
            AudioController.Play("Button");
            FacebookController.Instance.Login();
        }			
        else // Capture a screen shot and post when a user is already logged in
        {
            StartCoroutine(TakeScreenshot());
        }
    }
    // This part takes the screenshot
    private IEnumerator TakeScreenshot()
    {
        // ReadPixels needs the frame fully rendered, so the capture waits until the end of the
        // frame.
        yield return new WaitForEndOfFrame();

        var width = Screen.width;
        var height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        // Encode the texture into a PNG
        byte[] bytes = tex.EncodeToPNG();
        Destroy(tex);

        // Create a Web Form
        WWWForm form = new WWWForm();
        form.AddBinaryData("image", bytes, "minigolfstars.png");
        // The Graph photos endpoint uses the message field as the photo caption.
        form.AddField("message", "I'm a Mini Golf Master. Can You Beat My Scores?");

        // Upload to Facebook
        FB.API("me/photos", HttpMethod.POST, ProfilePhotoCallback, form);
    }
    // Fb callback once the post is complete the popup is shown
    void ProfilePhotoCallback(IGraphResult result)
    {
        // Only a result with no error shows the popup; failures end without
        // feedback.
        if (string.IsNullOrEmpty(result.Error))
        {
            CallPop();
        }
    }
    void CallPop()
    {
        PopUpsManger popInstance = PopUpsManger.Instance;
        PopUpWindow.Info popUpInfo = new PopUpWindow.Info
        {
            description = "Screen Shot Has Been Shared To Your Wall",
            title = "Share Complete!",
            type = PopUpWindow.Type.ok
        };
        popInstance.ShowPopUp(popUpInfo, result =>
        {
            if (result == PopUpWindow.Result.yes)
            {

            }
        });
    }

    // Updates the score text when uplevelling
    void UpdateText()
    {
        // Only these scene names get a refresh; all four maps use the same MapCanvasScript
        // instance.
        switch (SceneManager.GetActiveScene().name)
        {
            case "MainMenu":
                GUIMainMenu.Instance.UpdateText();
                break;
            case "Map1":
                MapCanvasScript.Instance.UpdateText();
                break;
            case "Map2":
                MapCanvasScript.Instance.UpdateText();
                break;
            case "Map3":
                MapCanvasScript.Instance.UpdateText();
                break;
            case "Map4":
                MapCanvasScript.Instance.UpdateText();
                break;
        }
    }

}
