/*
 * Runs the in-round HUD and the end-of-hole screens of the gameplay scene. Start reads the level
 * identity from PlayerPrefs and the par from Level, and ball events keep the shot count current.
 * GameOver or Failed then turns the round into a finish or fail panel that awards stars or takes a
 * life and reports the result to PlayFab, GameAnalytics and the leaderboards. The leave buttons
 * pace Tapdaq interstitials with two PlayerPrefs values unless the noAds key exists.
 * finishIsActive is shared state marking that a result panel is up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using GameAnalyticsSDK;
using PlayFab;
using PlayFab.ClientModels;
using Tapdaq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GUIControl : MonoBehaviour
{
	public static GUIControl Instance;

	[SerializeField]
	private GameObject currencyContain;

	[SerializeField]
	private GameObject scoreTextContain;
  
	[SerializeField]
	private GameObject bottomPanel;

	[SerializeField]
	private GameObject finishGO;

	[SerializeField]
	private GameObject noAdsButton;

	[SerializeField]
	private GameObject failGO;

	[SerializeField]
	private GameObject ShopObject;

	[SerializeField]
	private GameObject[] finishStars;

	/// <summary>
	/// Set once a finish or fail panel has been shown; BallStopped uses it to fail at most once,
	/// and KillShop uses it to keep the result layout.
	/// </summary>
	private bool finishIsActive;

	[SerializeField]
	private Text[] shotTextMesh;

	[SerializeField]
	private Text totalStarText;

	[SerializeField]
	private Text[] parText;

	[SerializeField]
	private Text boosterText;

	[SerializeField]
	private Text earnedText;

	/// <summary>
	/// The level's par from Start. It is zero until Start runs, so any ball stop before then is
	/// ignored.
	/// </summary>
	private int parOfLevel;

	private int levelPar;

	private string _levelName;

	private bool isBird;

	private string levelSender;

	private int levelNumb;

	/// <summary>
	/// Seconds since the scene began. GameOver truncates it to whole seconds for the leaderboard
	/// time.
	/// </summary>
	private float _timer;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
	    // LeveltoLoad holds the scene that escape and the leave buttons return to. The main menu
	    // and the map canvas write their own scene name into it.
	    _levelName = PlayerPrefs.GetString("mapName");
		levelNumb = PlayerPrefs.GetInt("LevelInt");
		levelSender = PlayerPrefs.GetString("LeveltoLoad");

	    UpdateText();
		
		if (PlayerPrefs.HasKey("noAds")) { noAdsButton.SetActive(false); }
		else
		{
			// Requests the interstitial early so that it may already be ready when a leave button
			// checks for it.
			if (Tapdaq.AdManager.IsInterstitialReady("newinterstitial") == false)
			{
				Tapdaq.AdManager.LoadInterstitial("newinterstitial");
			}
		}
		 
		// With par 3, the in-round label shows 2, while the finish and fail panels add one back
		// and show 3.
		levelPar = Level.Instance.par - 1;
		parText[0].text = levelPar.ToString();
		totalStarText.text = StoreManager.instance.Stars.ToString();
		parOfLevel = Level.Instance.par;
	}

	private void OnEnable()
	{
	    // These are static events. Unsubscribing in OnDisable keeps a disabled or destroyed HUD
	    // from still receiving them.
	    BallBehaviour.OnBallStopped += BallStopped;
	    BallBehaviour.OnBallShot += BallShot;
    }

	private void OnDisable()
	{
	    BallBehaviour.OnBallStopped -= BallStopped;
	    BallBehaviour.OnBallShot -= BallShot;
    }

	private void BallStopped()
	{
		// A ball stop only ends the round on par-2 levels, and the finish guard makes this failure
		// fire at most once.
		if (parOfLevel != 2)
		{
			return;
		}
		
		if (finishIsActive)
		{
			return;
		}
		
		finishIsActive = true;
		Failed();
	}

	private void BallShot()
	{
		shotTextMesh[0].text = BallBehaviour.noOfHits.ToString();
	}

	public void UpdateText()
	{
		totalStarText.text = StoreManager.instance.Stars.ToString();

		if (StoreManager.instance.hasInfiniteBooster())
		{
			boosterText.text = "∞";
		}
		else
		{
			boosterText.text = StoreManager.instance.Boosters.ToString();
		}
	}

	private void Update()
	{
		_timer += Time.deltaTime;
		// Escape, which is also the Android back button, leaves to the LeveltoLoad scene.
		if (Input.GetKeyUp("escape"))
		{
			SceneManager.LoadScene(levelSender);
		}
	}

	public void GameOver()
	{
		AudioController.Play("Win");
		finishIsActive = true;
		
		// The key mapName_LevelInt names both the level leaderboard and the PlayFab user-data
		// entry.
		var name = $"{_levelName}_{levelNumb}";
		var levelTime = (int) _timer;
		// These panel changes run before the hit check, so the failure path also keeps this
		// layout.
		scoreTextContain.SetActive(false);
		currencyContain.SetActive(true);
		bottomPanel.SetActive(false);
		
		int numb = BallBehaviour.noOfHits;
		// Grading against par: with par 3, 2 hits give 3 stars, 3 hits give 2, 4 hits give 1, and
		// 5 or more fail. The final else is reached only at exactly par plus one.
		if (numb > parOfLevel + 1)
		{
		    Failed();
		    return;
		}

		// The level leaderboard is updated only when both Facebook and PlayFab report a login.
		if (FacebookController.Instance.IsLoggedIn && PlayFabClientAPI.IsClientLoggedIn())
		{
		    PlayFabManager.instance.UpdateLevelLeaderboard(name, numb, levelTime);
		}
		
		// The in-game leaderboard is shown 1.2 seconds later, after the finish panel is up.
		StartCoroutine(CallLeader(name));
		
	    parText[1].text = (levelPar + 1).ToString();
		shotTextMesh[1].text = numb.ToString();
		finishGO.SetActive(true);
		
		if (numb == parOfLevel)
		{
			earnedText.text = "2";
			LevelMapsUI.CompleteLevel(_levelName, levelNumb, 2);
			StoreManager.instance.CreditBalance("Stars", 2);
				
			// Invoke finds the reveal methods by name, so renaming them stops the stars from
			// appearing without any error. Each star appears one second after the previous one.
			Invoke("GotOneStars", 0.8f);
			Invoke("GotTwoStars", 1.8f);
				
			UpdateData(name, 2);
			   
			GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, _levelName, levelNumb.ToString(), 2);
		}

		else if (numb < parOfLevel)
		{
			StoreManager.instance.CreditBalance("Stars", 3);
			earnedText.text = "3";

			LevelMapsUI.CompleteLevel(_levelName, levelNumb, 3);
			UpdateData(name, 3);
				
			Invoke("GotOneStars", 0.8f);
			Invoke("GotTwoStars", 1.8f);
			Invoke("GotThreeStars", 2.8f);

			GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, _levelName, levelNumb.ToString(), 3);
		}
		else
		{
			earnedText.text = "1";
			StoreManager.instance.CreditBalance("Stars", 1);
				
			LevelMapsUI.CompleteLevel(_levelName, levelNumb, 1);

			Invoke("GotOneStars", 0.8f);
			UpdateData(name, 1);
				
			GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, _levelName, levelNumb.ToString(), 1);
		}
		
		UpdateText();
	}

	private void GotOneStars()
	{
		Handheld.Vibrate();
		AudioController.Play("StarOne");
		finishStars[0].SetActive(true);
	}

	private void GotTwoStars()
	{
		Handheld.Vibrate();
		AudioController.Play("StarTwo");
		finishStars[1].SetActive(true);
	}

	private void GotThreeStars()
	{
		Handheld.Vibrate();
		AudioController.Play("StarThree");
		finishStars[2].SetActive(true);
	}

	private IEnumerator CallLeader(string levId)
	{
		yield return new WaitForSeconds(1.2f);
		LevelLeaderboard.Instance.InGameLeaderboard(levId);
	}

	/// <summary>
	/// Returns at once when PlayFab is not logged in. The level's stars go to public user data
	/// under levName. The statistics get stored TotalStars plus these stars as the global value,
	/// these stars alone as the weekly value, and stored XPoints plus one. For example, TotalStars
	/// 40 and a 3-star finish send 43 and 3.
	/// </summary>
	private void UpdateData(string levName, int levelData)
	{
		if (!PlayFabClientAPI.IsClientLoggedIn()) return;

		int xpData = PlayerPrefs.GetInt("XPoints") + 1;
		int totalStarData = PlayerPrefs.GetInt("TotalStars") + levelData;

		var data = new Dictionary<string, string> { { levName, levelData.ToString() } };
	    PlayFabManager.UpdateUserData(data, "Public", null);

	    var statData = new Dictionary<string, int>
	    {
	        {LeaderboardInfo.GLOBAL_Stars_LEADERBOARD, totalStarData},
	        {LeaderboardInfo.WEEKLY_Stars_LEADERBOARD, levelData},
	        {"XPoints", xpData}
	    };
	    PlayFabManager.UpdateUserStatistics(statData);
	}

	/// <summary>
	/// Reached from BallStopped and from GameOver when hits exceed par plus one. It takes one life
	/// and logs a fail progression event whose score is the hit count.
	/// </summary>
	private void Failed()
	{
		finishIsActive = true;
		AudioController.Play("Fail");
		LivesManager.Instance.looseOneLife();
		parText[2].text = (levelPar + 1).ToString();
		shotTextMesh[2].text = BallBehaviour.noOfHits.ToString();
		bottomPanel.SetActive(false);
		failGO.SetActive(true);
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, _levelName, levelNumb.ToString(), BallBehaviour.noOfHits);
	}

	/// <summary>
	/// Passes the level with one star and sends that result. With noAds set it leaves to
	/// LeveltoLoad. Otherwise it shows a ready interstitial tagged skiplevel and loads no scene
	/// here, or it requests an interstitial and leaves.
	/// </summary>
	public void VideoPass()
	{
		AudioController.Play("Button");
		LevelMapsUI.CompleteLevel(_levelName, levelNumb, 1);

		var name = $"{_levelName}_{levelNumb}";
		UpdateData(name, 1);

		if (PlayerPrefs.HasKey("noAds"))
		{
			SceneManager.LoadScene(levelSender);
		}
		else if (Tapdaq.AdManager.IsInterstitialReady("newinterstitial"))
		{
			PlayerPrefs.SetString("AdZone", "skiplevel");
			Tapdaq.AdManager.ShowInterstitial("newinterstitial");
		}
		else
		{
			Tapdaq.AdManager.LoadInterstitial("newinterstitial");
			SceneManager.LoadScene(levelSender);
		}
	}

	public void nextLevelButton()
	{
		AudioController.Play("Button");
		if (PlayerPrefs.HasKey("noAds"))
		{
			SceneManager.LoadScene(levelSender);
		}
		else
		{
			// cbAdTrigger counts leaves made without an ad, and ShowAdNumber, which defaults to
			// 12, is the threshold. While the count is below the threshold, the count is raised
			// and the scene loads.
			var adTrigger = PlayerPrefs.GetInt("cbAdTrigger");
			var showAdNumber = PlayerPrefs.GetInt("ShowAdNumber", 12);
			
			if (adTrigger < showAdNumber)
			{
				adTrigger++;
				PlayerPrefs.SetInt("cbAdTrigger", adTrigger);
				SceneManager.LoadScene(levelSender);
			}
			else
			{
				if (Tapdaq.AdManager.IsInterstitialReady("newinterstitial"))
				{
					// Each ad shown here lowers the threshold by one, stopping at 2: 12 becomes
					// 11, then 10, and so on.
					if (showAdNumber > 2)
					{
						showAdNumber--;
						PlayerPrefs.SetInt("ShowAdNumber", showAdNumber);
					}

					Debug.Log("$$$$$$$$$$$$ Ad should show");
					PlayerPrefs.SetString("AdZone", "endoflevel");
					// No scene loads on this path. AdZone tags the interstitial as the
					// end-of-level one.
					Tapdaq.AdManager.ShowInterstitial("newinterstitial");
				}

				else
				{
					Tapdaq.AdManager.LoadInterstitial("newinterstitial");
					Debug.Log("$$$$$$$$$$$$ Ad should not show");
					SceneManager.LoadScene(levelSender);
				}

			}
		}
	}

	/// <summary>
	/// When LifeLost is true, a life is taken before the canPlay check, so that deduction can
	/// itself send the player to the lives shop. A retry reloads GamePlay with the same ad pacing
	/// as nextLevelButton, tagged retrylevel.
	/// </summary>
	public void retryLevelButton(bool LifeLost)
	{
		if (LifeLost)
		{
			LivesManager.Instance.looseOneLife();
		}
		

		if (!LivesManager.Instance.canPlay())
		{
			TabManagement.instance.LivesButton();
			AudioController.Play("Tween");
			ShopObject.SetActive(true);

		}
		else
		{
			AudioController.Play("Button");
			if (PlayerPrefs.HasKey("noAds"))
			{
				SceneManager.LoadScene("GamePlay");
			}

			else
			{
				var adTrigger = PlayerPrefs.GetInt("cbAdTrigger");
				var showAdNumber = PlayerPrefs.GetInt("ShowAdNumber", 12);
				if (adTrigger < showAdNumber)
				{
					adTrigger++;
					PlayerPrefs.SetInt("cbAdTrigger", adTrigger);
					SceneManager.LoadScene("GamePlay");
				}
				else
				{
					if (Tapdaq.AdManager.IsInterstitialReady("newinterstitial"))
					{
						if (showAdNumber > 2)
						{
							showAdNumber--;
							PlayerPrefs.SetInt("ShowAdNumber", showAdNumber);
							Debug.Log("The Ad Number is++++++++++++" + showAdNumber);
						}

						Debug.Log("$$$$$$$$$$$$ Ad should show");
						PlayerPrefs.SetString("AdZone", "retrylevel");
						Tapdaq.AdManager.ShowInterstitial("newinterstitial");
					}

					else
					{
						Tapdaq.AdManager.LoadInterstitial("newinterstitial");
						SceneManager.LoadScene("GamePlay");
					}
				}
			}
		}
		
	}

	public void birdsEyeButton()
	{
		AudioController.Play("Button");
		// The tagged camera is looked up on each press. isBird toggles between the overhead view
		// with the bottom panel hidden and the normal view with the panel shown.
		var birdsEyeCam = GameObject.FindWithTag("birdsEyeCam");
		BirdsEyeControl birdCamControl = birdsEyeCam.GetComponent<BirdsEyeControl>();
		
		if (!isBird)
		{
			bottomPanel.SetActive(false);
			birdCamControl.ActivateBird(true);
			isBird = true;
		}
		else
		{
			birdCamControl.ActivateBird(false);
			bottomPanel.SetActive(true);
			isBird = false;
		}
	}

	public void LoadMainMenu(bool LifeLost)
	{
		AudioController.Play("Button");
		if (LifeLost)
		{
			LivesManager.Instance.looseOneLife();
			Debug.Log("We Lost a Life");
		}
		SceneManager.LoadScene("MainMenu");
	}

	public void BuyNoAds()
	{
		AudioController.Play("Button");
		// Writes 1 to RestoreNum before buying; GUIMainMenu.RestorePurchase writes 0 before
		// restoring.
		PlayerPrefs.SetInt("RestoreNum", 1);
		Purchaser.instance.BuyProductID("com.retro.noads");
	}

	public void CallShop()
	{
		TabManagement.instance.boosterButton();
		currencyContain.SetActive(true);
		scoreTextContain.SetActive(false);
		AudioController.Play("Tween");
		ShopObject.SetActive(true);
	}

	public void KillShop()
	{
		// While a result panel is up, the currency bar stays visible, so closing the shop keeps
		// the finish or fail layout.
		if (finishIsActive) return;
		
		AudioController.Play("Close");
		currencyContain.SetActive(false);
		scoreTextContain.SetActive(true);
	}

	public void LoginToFacebook()
	{
		AudioController.Play("Button");
		// When not logged in, a press only starts the login, and sharing takes another press.
		if (!FB.IsLoggedIn)
		{
			FacebookController.Instance.Login();
			return;
		}
		
		StartCoroutine(TakeScreenshot());
		
	}

	private IEnumerator TakeScreenshot()
	{
	    // The no-ads button is hidden so that it does not appear in the capture. Waiting for end
	    // of frame lets ReadPixels read the fully rendered screen.
	    noAdsButton.SetActive(false);
	    
		yield return new WaitForEndOfFrame();
		var width = Screen.width;
		var height = Screen.height;
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		tex.Apply();
		var screenshot = tex.EncodeToPNG();
		Destroy(tex);
		var wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "minigolfstars.png");
		wwwForm.AddField("message", "I'm a Mini Golf Star. Can You Beat My Scores?");
		FB.API("me/photos", HttpMethod.POST, ProfilePhotoCallback, wwwForm);
	}

	private void ProfilePhotoCallback(IGraphResult result)
	{
		// Shows the popup only when there is no error; any other result is
		// dropped without a message.
		if (string.IsNullOrEmpty(result.Error))
		{
			CallPop();
		}
	}

	private void CallPop()
	{
		PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
		{
			description = "Screen Shot Has Been Shared To Your Wall",
			title = "Share Complete!",
			type = PopUpWindow.Type.ok
		}, result =>
		{
		});
	}
}
