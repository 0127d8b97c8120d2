using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;


/// <summary>
/// Map-scene copy of the level logic in LevelProgressController, reading the same PlayerPrefs keys,
/// so both see one stored level and XP total.
/// </summary>
public class LevelProgressMap : MonoBehaviour
{
    [SerializeField] private RewardSystem _rewardData;      // This is all the information being stored for the player
    [SerializeField] private GameObject _congratsWindow;    // The congratulations window shown whenever the level of the player is upped
    [SerializeField] private Text _congratsMessage;         // The message being displayed in the Congratulations window
    [SerializeField] private Text _starsRewardMessage;      // The message being displayed in the congratulations window telling the users amount of stars they won

    IMapProgressManager _mapProgressManager = new PlayerPrefsMapProgressManager();

    private int CurrentLevel
    {
        get
        {
            return PlayerPrefs.GetInt("LP_CurrentLevel", 1);

        }
        set
        {
            PlayerPrefs.SetInt("LP_CurrentLevel", value);

        }
    }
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



    // Recalculates the level at the start of opening the game scene when logged in
    void Start()
    {
        // Only recalculates when a PlayFab client is logged in; no profile fields are refreshed
        // here.
        if (PlayFab.PlayFabClientAPI.IsClientLoggedIn())
        {
            RecalculateLevel();
        }
    }


    // Called on start-up
    public void RecalculateLevel()
    {
        // Example: 120 XP between thresholds 50 and 150 gives 0.7; reaching 150 clamps to 1 and
        // triggers a level-up.
        CurrentProgress = Mathf.Clamp01((CurrentPoints - LevelMinPoints) / (LevelMaxPoints - LevelMinPoints));

        if (Mathf.Approximately(CurrentProgress, 1f))
        {
            // Shown before the increment so the window's level and reward match the entry credited
            // after it.
            ShowCongratsWindow();
            GameAnalytics.NewDesignEvent("LevelUp", CurrentLevel);
            CurrentLevel += 1;
            PlayerPrefs.SetInt("PlayerLevel", CurrentLevel);
            Debug.Log("the current level is " + CurrentLevel.ToString());
            // CurrentLevel - 1 here is the level just completed.
            StoreManager.instance.CreditBalance("Stars", _rewardData._starRewards[CurrentLevel - 2]);
        }
    }
    public void RecalculateStats()
    {
        // Counts each map from stage 1 up to its first zero-star stage only; stars 3, 2, 0, 3
        // count 2.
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
    }

    // Calls these functions when the window pops up telling the player their new level
    public void ShowCongratsWindow()
    {
        _congratsMessage.text = CurrentLevel.ToString();
        // Reads the pre-increment level's reward, so it needs at least CurrentLevel entries.
        _starsRewardMessage.text = _rewardData._starRewards[CurrentLevel - 1].ToString() + " Stars";
        AudioController.Play("Reward");
        _congratsWindow.SetActive(true);
    }

    // Closes the window and adds in the new stars to the menu
    public void CloseCongratsWindow()
    {
        // The recheck lets XP covering several levels raise them one window at a time.
        RecalculateLevel();
        UpdateText();
    }

    // Updates the score text when uplevelling
    void UpdateText()
    {
        // Other scene names get no text refresh.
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
