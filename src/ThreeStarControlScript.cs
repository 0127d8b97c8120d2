/*
 * Runs the three-star streak mode, counting strokes against the level's par, with a stop at par
 * counting as a failure. Each GameOver call shows one more flag and, before the third, loads the
 * next level. The third call ends the stage: it adds to the streak, updates the best-streak
 * preference and PlayFab statistics, and offers either keeping the prize or continuing for a
 * larger one taken from stageAmountInts. The first failure offers a save through an ad, and a
 * later failure shows the fail panel, where stars buy a scene reload. The component listens to
 * BallBehaviour's static shot and stop events while enabled.
 */
using System.Collections;
using System.Collections.Generic;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ThreeStarControlScript : MonoBehaviour
{
	/// <summary>
	/// Set in Awake with no duplicate check, so the last instance to wake wins.
	/// </summary>
	public static ThreeStarControlScript Instance;

	/// <summary>
	/// Prize paid by KeepStars; it starts at 100 and NextStage replaces it with a value from
	/// stageAmountInts.
	/// </summary>
	private int prizeInt = 100;

	[SerializeField] private StageAmounts stageAmountInts;

	[SerializeField] private GameObject SaveContain;

	[SerializeField] private GameObject finishGO;

	[SerializeField] private GameObject failGO;

	[SerializeField] private GameObject currencyContain;

	[SerializeField] private GameObject scoreTextContain;

	[SerializeField] private GameObject ShopObject;

	[SerializeField] private GameObject leaderPanel;

	[SerializeField] private GameObject bestStreakTag;

	public GameObject buttonPanel;

	/// <summary>
	/// Blocks a second finish or failure while a round is ending, and is cleared when a round
	/// restarts.
	/// </summary>
	bool _finishIsActive;

	bool _isBird;

	[SerializeField] private Text shotTextMesh;

	[SerializeField] private Text[] streakIntText;

	[SerializeField] private Text[] bestText;

	[SerializeField] private Text[] prizeIntText;

	[SerializeField] private Text DoubleUpText;

	[SerializeField] private Text totalStarText;

	[SerializeField] private Text levelParText;

	/// <summary>
	/// Set by the first failure and never cleared here, so each scene load allows only one save
	/// offer.
	/// </summary>
	private bool hasFailed;

	/// <summary>
	/// Counts GameOver calls in the current stage and indexes flagImages.
	/// </summary>
	private int ballLives;

	private int streakInt;

	private int bestStreakInt;

	private int boosterInt;

	private int levelPar;

	private GameObject ball;

	BallBehaviour ballScript;

	CameraHolder camScript;
	[SerializeField] GameObject[] flagImages;

	void Awake()
	{
		Instance = this;
		MatchInfo.LastModeType = MatchInfo.ModeType.ThreeStars;
	}

	void OnEnable()
	{
		// Paired with OnDisable so that a disabled instance receives no ball events.
		BallBehaviour.OnBallStopped += OnBallStopped;
		BallBehaviour.OnBallShot += OnBallShot;
	}

	void OnDisable()
	{
		BallBehaviour.OnBallStopped -= OnBallStopped;
		BallBehaviour.OnBallShot -= OnBallShot;
	}

	void OnBallStopped()
	{
		// With par 3, the stop after the third stroke fails the round; _finishIsActive keeps this
		// from firing twice.
		if (BallBehaviour.noOfHits == levelPar)
		{
			if (!_finishIsActive) {
				_finishIsActive = true;
				Failed();
			}
		}
	}

	void OnBallShot()
	{
		UpdateShotText();
	}

	void UpdateShotText()
	{
		shotTextMesh.text = BallBehaviour.noOfHits.ToString();
	}

	void Start()
	{
		camScript = GameObject.FindWithTag("camController").GetComponent<CameraHolder>();
		ball = GameObject.FindWithTag("ball");
		ballScript = ball.GetComponent<BallBehaviour>();

		totalStarText.text = StoreManager.instance.Stars.ToString();

		bestStreakInt = PlayerPrefs.GetInt("GLOBAL_Three_LEADERBOARD");
		bestText[0].text = bestStreakInt.ToString();

		levelPar = Level.Instance.par;
		levelParText.text = levelPar.ToString();

		foreach (var item in prizeIntText)
		{
			item.text = prizeInt.ToString();
		}
		streakIntText[0].text = streakInt.ToString();

		// Starts loading a rewarded video only when none is ready yet.
		if (Tapdaq.AdManager.IsRewardedVideoReady("newrewarded"))
			return;

		Tapdaq.AdManager.LoadRewardedVideo("newrewarded");
		Debug.Log("We are loading the ads");

	}

	public void GameOver()
	{
		_finishIsActive = true;

		// The index is read before the increment, so calls 1, 2 and 3 show flags 0, 1 and 2, and
		// flagImages needs at least three entries.
		flagImages[ballLives].SetActive(true);

		ballLives++;

		buttonPanel.SetActive(false);

		// The first two calls only load the next level, and the third finishes the stage.
		if (ballLives < 3) {
			StarChallengeControl.Instance.LoadNextLevel();
			return;
		}

		currencyContain.SetActive(true);
		scoreTextContain.SetActive(false);

		streakInt++;
		if (streakInt > bestStreakInt)
		{
			PlayerPrefs.SetInt("GLOBAL_Three_LEADERBOARD", streakInt);

			bestText[0].text = streakInt.ToString();
			bestStreakTag.SetActive(true);
		}

		// Shows the next stage's prize: with streakInt 1 it shows winAmount[2], the same value
		// NextStage will assign to prizeInt.
		DoubleUpText.text = stageAmountInts.winAmount[streakInt + 1].ToString();

		foreach (var item in streakIntText)
		{
			item.text = streakInt.ToString();
		}

		// Both the global and the weekly statistic get the current streak, and only when a PlayFab
		// client is logged in.
		if (PlayFabClientAPI.IsClientLoggedIn())
		{
			var tempStatDict = new Dictionary<string, int> {
				{LeaderboardInfo.GLOBAL_Three_LEADERBOARD, streakInt },
				{LeaderboardInfo.WEEKLY_Three_LEADERBOARD, streakInt }
			};
			PlayFabManager.UpdateUserStatistics(tempStatDict);
		}

		AudioController.Play("Win");
		finishGO.SetActive(true);
	}

	void Failed()
	{
		currencyContain.SetActive(true);
		scoreTextContain.SetActive(false);

		// The first failure offers the save panel, and a later one shows the final fail panel with
		// the best streak.
		if (!hasFailed)
		{
			AudioController.Play("Fail");
			SaveContain.SetActive(true);
			hasFailed = true;
		}
		else
		{
			buttonPanel.SetActive(false);
			failGO.SetActive(true);

			AudioController.Play("Fail");

			bestStreakInt = PlayerPrefs.GetInt("GLOBAL_Three_LEADERBOARD");
			bestText[1].text = bestStreakInt.ToString();

			streakIntText[2].text = streakInt.ToString();
		}
	}

	public void UpdateText()
	{
		totalStarText.text = StoreManager.instance.Stars.ToString();
	}

	public void LifeSaver()
	{
		AudioController.Play("Button");

		// Tries a rewarded video first, then an interstitial; when neither is ready, the round
		// restarts at once without an ad.
		if (Tapdaq.AdManager.IsRewardedVideoReady("newrewarded"))
		{
			PlayerPrefs.SetString("AdZone", "lifesaverthree");
			Tapdaq.AdManager.ShowRewardVideo("newrewarded");
		}
		else if (Tapdaq.AdManager.IsInterstitialReady("newinterstitial"))
		{
			PlayerPrefs.SetString("AdZone", "lifesaverthree");
			Tapdaq.AdManager.ShowInterstitial("newinterstitial");
		}
		else
		{
			RestartFromAd();
		}
	}

	/// <summary>
	/// Returns the round to its starting state: zero strokes, the finish guard cleared, the score
	/// display back, the save panel hidden and the ball reset.
	/// </summary>
	public void RestartFromAd()
	{
		camScript.ResetCamera();

		BallBehaviour.noOfHits = 0;
		UpdateShotText();

		_finishIsActive = false;


		currencyContain.SetActive(false);
		scoreTextContain.SetActive(true);

		SaveContain.SetActive(false);

		ballScript.ResetBall();

		buttonPanel.SetActive(true);
	}


	public void KeepStars()
	{
		// Credits the prize, reports it to PlayFab when logged in, then after 0.4 seconds asks
		// whether to restart the streak.
		StoreManager.instance.CreditBalance("Stars", prizeInt);
		UpdateData(prizeInt);
		totalStarText.text = StoreManager.instance.Stars.ToString();

		prizeIntText[1].text = "0";
		AudioController.Play("Button");

		StartCoroutine(LoadMenuOption());

	}

	IEnumerator LoadMenuOption()
	{
		yield return new WaitForSeconds(.4f);
		LoadMainMenu();
	}

	void UpdateData(int levelData)
	{
		if (!PlayFabClientAPI.IsClientLoggedIn())
			return;
		// Builds the statistics from preferences: with TotalStars at 500 and a prize of 100, the
		// global stars value is 600 and the weekly value is 100, and XPoints is the stored value
		// plus one.
		int xpData = PlayerPrefs.GetInt("XPoints");
		xpData += 1;

		int stars = PlayerPrefs.GetInt("TotalStars");
		stars += levelData;
		var tempStatDict = new Dictionary<string, int> {
				{LeaderboardInfo.GLOBAL_Stars_LEADERBOARD, stars },
				{LeaderboardInfo.WEEKLY_Stars_LEADERBOARD, levelData },
				{"XPoints", xpData }
			};
		PlayFabManager.UpdateUserStatistics(tempStatDict);
	}

	//1-click restart
	public void LoadMainMenu()
	{
		PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
		{
			description = "Would You like to start your streak over?",
			title = "Retry?",
			type = PopUpWindow.Type.yesNo
		}, result =>
		{
			// Yes costs 50 stars and reloads this scene to restart the streak; any other result
			// goes to MainMenu.
			if (result == PopUpWindow.Result.yes)
			{
				StoreManager.instance.DebitBalance("Stars", 50);
				SceneManager.LoadScene(SceneManager.GetActiveScene().name);
				return;
			}
			else
			{
				SceneManager.LoadScene("MainMenu");
				return;
			}
		});
	}

	public void CallMainMenu()
	{
		AudioController.Play("Button");
		SceneManager.LoadScene("MainMenu");
	}

	public void KeepGoing()
	{
		// Resets the flag count for the new stage before its first level loads.
		ballLives = 0;
		NextStage();
	}

	void NextStage()
	{
		// After the first stage streakInt is 1, so the prize becomes winAmount[2].
		prizeInt = stageAmountInts.winAmount[streakInt + 1];
		foreach (var item in prizeIntText)
		{
			item.text = prizeInt.ToString();
		}

		foreach (var item in flagImages)
		{
			item.SetActive(false);
		}

		currencyContain.SetActive(false);
		scoreTextContain.SetActive(true);

		StarChallengeControl.Instance.LoadNextLevel();
	}

	public void RestartNextLevel()
	{

		// Reads par again from the current Level, since it may differ from the value read in
		// Start.
		levelPar = Level.Instance.par;
		levelParText.text = levelPar.ToString();

		BallBehaviour.noOfHits = 0;
		UpdateShotText();


		ballScript.RepositionToStartingPoint();
		_finishIsActive = false;

		buttonPanel.SetActive(true);
		camScript.ResetCamera();
	}

	//buy the ball ON FAIL
	public void RetryFromFail()
	{
		// A retry costs 50 stars; with fewer, a waiting popup shows and the store opens 1.5
		// seconds later.
		if (StoreManager.instance.Stars >= 50)
		{
			AudioController.Play("Button");
			StoreManager.instance.DebitBalance("Stars", 50);
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
		else
		{
			PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
			{
				description = "One Second While We loading the Store",
				title = "Out of Stars?",
				type = PopUpWindow.Type.none
			}, result => { });
			StartCoroutine(FailToStore());
		}
	}

	void ReloadLevel()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	IEnumerator FailToStore()
	{
		yield return new WaitForSeconds(1.5f);

		totalStarText.text = StoreManager.instance.Stars.ToString();
		// Opens the store on its star tab, then closes the waiting popup.
		TabManagement.instance.starButton();
		ShopObject.SetActive(true);

		PopUpsManger.Instance.HidePopUp();
	}

	public void LeaderBoard()
	{
		leaderPanel.SetActive(true);
		LeaderboardManager.Instance.ShowWindow("Three");
	}

	public void CallStore()
	{
		// CallStore and KillShop swap between the currency and score displays, and opening the
		// store from here shows its booster tab.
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

	public void birdsEyeButton()
	{
		AudioController.Play("Button");

		BirdsEyeControl birdCamControl = GameObject.FindWithTag("birdsEyeCam").GetComponent<BirdsEyeControl>();

		// _isBird tracks the toggle: entering the bird's-eye view hides the button panel, and
		// leaving it shows the panel again.
		if (!_isBird)
		{
			buttonPanel.SetActive(false);
			birdCamControl.ActivateBird(true);
			_isBird = true;
		}
		else
		{
			birdCamControl.ActivateBird(false);
			buttonPanel.SetActive(true);
			_isBird = false;
		}
	}
}
