using System.Collections.Generic;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the Hole 'N One challenge: each hole sunk with the first shot grows the streak and brings
/// the next hole; a miss offers the life saver once, and the next miss ends the run.
/// </summary>
public class HNOUIControlScript : MonoBehaviour
{
	public static HNOUIControlScript Instance;

	[SerializeField] private GameObject SaveContain;

	[SerializeField] private GameObject failGO;

	[SerializeField] private GameObject currencyContain;

	[SerializeField] private GameObject scoreTextContain;

	[SerializeField] private GameObject ShopObject;

	[SerializeField] private GameObject buttonPanel;

	[SerializeField] private Text[] streakIntText;

	[SerializeField] private Text[] bestText;

	[SerializeField] private Text totalStarText;

	bool _finishIsActive;

	private bool hasFailed;

	private int streakInt;

	private int bestStreakInt;

	BallBehaviour ballScript;

	CameraHolder camScript;

	void Awake()
	{
		Instance = this;
		MatchInfo.LastModeType = MatchInfo.ModeType.HoleInOne;
	}

	void OnEnable()
	{
		BallBehaviour.OnBallStopped += OnBallStopped;
	}

	void OnDisable()
	{
		BallBehaviour.OnBallStopped -= OnBallStopped;
	}

	// A shot that comes to rest (or goes out of bounds) outside the hole is a miss.
	void OnBallStopped()
	{
		if (BallBehaviour.noOfHits >= 1) Failed();
	}

	void Start()
	{
		camScript = GameObject.FindWithTag("camController").GetComponent<CameraHolder>();
		ballScript = GameObject.FindWithTag("ball").GetComponent<BallBehaviour>();

		bestStreakInt = PlayerPrefs.GetInt("GLOBAL_HNO_LEADERBOARD");
		UpdateText();
		UpdateStreakText();

		if (Tapdaq.AdManager.IsRewardedVideoReady("newrewarded"))
			return;

		Tapdaq.AdManager.LoadRewardedVideo("newrewarded");
	}

	/// <summary>
	/// Ball in the hole: with the first shot the streak grows and the next hole comes. Once a miss
	/// is shown nothing counts until the hole restarts.
	/// </summary>
	public void GameOver()
	{
		if (_finishIsActive) return;

		streakInt++;
		if (streakInt > bestStreakInt)
		{
			bestStreakInt = streakInt;
			PlayerPrefs.SetInt("GLOBAL_HNO_LEADERBOARD", streakInt);
		}
		UpdateStreakText();

		if (PlayFabClientAPI.IsClientLoggedIn())
		{
			var tempStatDict = new Dictionary<string, int> {
				{LeaderboardInfo.GLOBAL_HNO_LEADERBOARD, streakInt },
				{LeaderboardInfo.WEEKLY_HNO_LEADERBOARD, streakInt }
			};
			PlayFabManager.UpdateUserStatistics(tempStatDict);
		}

		AudioController.Play("Win");
		StarChallengeControl.Instance.LoadNextLevel();
	}

	/// <summary>
	/// The first miss offers the life saver; the next one shows the fail panel. The flag keeps one
	/// miss from counting twice.
	/// </summary>
	void Failed()
	{
		if (_finishIsActive) return;
		_finishIsActive = true;

		AudioController.Play("Fail");
		currencyContain.SetActive(true);
		scoreTextContain.SetActive(false);

		if (!hasFailed)
		{
			SaveContain.SetActive(true);
			hasFailed = true;
		}
		else
		{
			buttonPanel.SetActive(false);
			failGO.SetActive(true);
		}
	}

	void UpdateStreakText()
	{
		foreach (var item in streakIntText)
		{
			item.text = streakInt.ToString();
		}
		foreach (var item in bestText)
		{
			item.text = bestStreakInt.ToString();
		}
	}

	public void UpdateText()
	{
		totalStarText.text = StoreManager.instance.Stars.ToString();
	}

	/// <summary>
	/// The AdZone key tells MasterAdListener to restart the hole once the ad closes; with no ad
	/// ready the player gets the retry for free.
	/// </summary>
	public void LifeSaver()
	{
		AudioController.Play("Button");

		if (Tapdaq.AdManager.IsRewardedVideoReady("newrewarded"))
		{
			PlayerPrefs.SetString("AdZone", "lifesaverHNO");
			Tapdaq.AdManager.ShowRewardVideo("newrewarded");
		}
		else if (Tapdaq.AdManager.IsInterstitialReady("newinterstitial"))
		{
			PlayerPrefs.SetString("AdZone", "lifesaverHNO");
			Tapdaq.AdManager.ShowInterstitial("newinterstitial");
		}
		else
		{
			RestartFromAd();
		}
	}

	public void RestartFromAd()
	{
		currencyContain.SetActive(false);
		scoreTextContain.SetActive(true);
		SaveContain.SetActive(false);
		RestartNextLevel();
	}

	/// <summary>
	/// Play on the hole now in place: shot count to zero, ball and camera back to the start.
	/// </summary>
	public void RestartNextLevel()
	{
		BallBehaviour.noOfHits = 0;
		_finishIsActive = false;
		ballScript.RepositionToStartingPoint();
		buttonPanel.SetActive(true);
		camScript.ResetCamera();
	}

	public void CallStore()
	{
		totalStarText.text = StoreManager.instance.Stars.ToString();
		currencyContain.SetActive(true);
		scoreTextContain.SetActive(false);
		TabManagement.instance.boosterButton();
		ShopObject.SetActive(true);
	}

	public void KillShop()
	{
		currencyContain.SetActive(false);
		scoreTextContain.SetActive(true);
	}

	public void CallMainMenu()
	{
		AudioController.Play("Button");
		SceneManager.LoadScene("MainMenu");
	}
}
