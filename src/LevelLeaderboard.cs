/*
 * Shows a friends leaderboard for a level. When both Facebook and PlayFab are logged in, it asks
 * PlayFabManager for the level's board. GetLeaderboardEntries then fills one slot per entry by its
 * Position and turns the remaining slots into invite prompts before opening the window; otherwise
 * every slot shows an invite. The slot arrays are indexed by entry Position and by slot number, so
 * each needs at least _slotsAmount elements, and every returned Position must fall inside them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using PlayFab.ClientModels;

public class LevelLeaderboard : MonoBehaviour
{
    [SerializeField]
    int _slotsAmount;
    [SerializeField]
    GameObject _leaderboardWindow;

    [SerializeField]
    Text[] _strokes;
    [SerializeField]
    Text[] _names;

    [SerializeField]
    Image[] _avatars;

    [SerializeField]
    GameObject[] _avatarHolders;

    [SerializeField]
    GameObject[] _inviteHolders;

    public static LevelLeaderboard Instance { get; private set; }

    public string levLeaderID;
    void Awake()
    { 
        Instance = this;
    }

    public void CloseLeaderboard()
    {
        _leaderboardWindow.SetActive(false);
    }

    public void ShowLeaderboard()
    {
        if (FacebookController.Instance.IsLoggedIn && PlayFab.PlayFabClientAPI.IsClientLoggedIn())
        {
			// In this branch the window opens only once the callback arrives.
			PlayFabManager.instance.LoadLevelLeaderboard(levLeaderID, GetLeaderboardEntries);
        }
        else
        {
            for (int i = 0; i < _avatarHolders.Length; ++i)
            {
                _avatarHolders[i].SetActive(false);
            }
            for (int i = 0; i < _inviteHolders.Length; ++i)
            {
                _inviteHolders[i].SetActive(true);
            }
            StartGameplay();
        }
    }

    public void InGameLeaderboard(string levelID)
    {

        // Unlike ShowLeaderboard, this opens the window straight away through StartGameplay,
        // without waiting for the request.
        if (FacebookController.Instance.IsLoggedIn && PlayFab.PlayFabClientAPI.IsClientLoggedIn())
        {
            PlayFabManager.instance.LoadLevelLeaderboard(levelID, GetLeaderboardEntries);
        }
        else
        {
            for (int i = 0; i < _avatarHolders.Length; ++i)
            {
                _avatarHolders[i].SetActive(false);
            }
            for (int i = 0; i < _inviteHolders.Length; ++i)
            {
                _inviteHolders[i].SetActive(true);
            }
        }

        Debug.Log("Should SHow Friends");

        StartGameplay();
    }

    public void UndoGameLeaderboard()
    {
        _leaderboardWindow.SetActive(false);
    }

    void GetLeaderboardEntries(GetLeaderboardResult result)
    {       
        foreach (var entry in result.Leaderboard)
        {
            ScoreUpdate(entry);
        }

        // Clears the slots after the returned entries: with 2 entries and _slotsAmount 5, slots 2
        // to 4 show invites. With as many entries as slots the loop does not run.
        for (int i = result.Leaderboard.Count; i < _slotsAmount; ++i)
        {
            _avatarHolders[i].SetActive(false);
            _inviteHolders[i].SetActive(true);
        }

        _leaderboardWindow.SetActive(true);
    }

    public void PlayLevel()
    {
      SceneManager.LoadSceneAsync("GamePlay");
    }

    public void StartGameplay()
    {
        _leaderboardWindow.SetActive(true);
    }

    void ScoreUpdate(PlayerLeaderboardEntry entry)
    {
        // Recovers strokes from the stored value: for StatValue 97000, scoreValue is 3000 and
        // strokes is 3. Integer division drops any remainder below 1000.
        int scoreValue = 100000 - entry.StatValue;
        int strokes = scoreValue / 1000;
        _strokes[entry.Position].text = "Strokes: " + strokes;
        _avatarHolders[entry.Position].SetActive(true);
        _inviteHolders[entry.Position].SetActive(false);

        // Passes this slot's name Text and avatar Image along with the player's PlayFab ID.
        PlayFabManager.instance.GetOtherAcountInfo(entry.PlayFabId, _names[entry.Position], _avatars[entry.Position]);
    }


    void CheckForMyScore(PlayerLeaderboardEntry entry)
    {
        // Records the stat under "Level" plus the LevelInt pref, and only for the entry whose
        // PlayFabId matches the current user.
        int levelNumber = PlayerPrefs.GetInt("LevelInt");

        if (entry.PlayFabId == UserInfo.ID) { 
            UserInfo.PlayerData.statistics.Add("Level" + levelNumber, entry.StatValue);
        }

    }

    public void InviteFriend()
    {
        // A first tap only starts the Facebook login; the invite and its analytics event need a
        // later tap once logged in.
        if (!FacebookController.Instance.IsLoggedIn)
        {
            FacebookController.Instance.Login();
        }
        else
        {
            FacebookController.Instance.InviteFriend();

            Analytics.CustomEvent("InviteFBFriends");
        }
    }
}
