/*
 * Handles the free-reward buttons. Each shows a rewarded video if one is ready, otherwise an
 * interstitial, and tags the AdZone preference with the reward that was requested. When neither ad
 * is ready, it requests a new rewarded video and shows a sorry popup. BuySpecial starts a store
 * purchase.
 */
using Tapdaq;
using UnityEngine;

public class FreeStuffPanel : MonoBehaviour
{

	public void FreeStarButton()
	{
		AudioController.Play("Button");

		if (AdManager.IsRewardedVideoReady("newrewarded"))
		{
			// AdZone is written only when an ad is actually shown, so a failed attempt leaves the
			// previous value in place.
			PlayerPrefs.SetString("AdZone", "freestars");
			AdManager.ShowRewardVideo("newrewarded");
		}
		else if (AdManager.IsInterstitialReady("newinterstitial"))
		{
			PlayerPrefs.SetString("AdZone", "freestars");
			AdManager.ShowInterstitial("newinterstitial");
		}
		else
		{
			// Requests a new load so that a later tap may find a video ready.
			AdManager.LoadRewardedVideo("newrewarded");
			PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
			{
				description = "There are no rewarded videos at this time. Please try again soon.",
				title = "Sorry, No Videos!",
				type = PopUpWindow.Type.ok
			}, result => { });
		}
	}

	public void FreeBoosterButton()
	{
		AudioController.Play("Button");

		if (AdManager.IsRewardedVideoReady("newrewarded"))
		{
			// Follows the same flow as FreeStarButton, tagged freeboosters.
			PlayerPrefs.SetString("AdZone", "freeboosters");
			AdManager.ShowRewardVideo("newrewarded");
		}
		else if (AdManager.IsInterstitialReady("newinterstitial"))
		{
			PlayerPrefs.SetString("AdZone", "freeboosters");
			AdManager.ShowInterstitial("newinterstitial");
		}
		else
		{
			AdManager.LoadRewardedVideo("newrewarded");
			PopUpsManger.Instance.ShowPopUp(new PopUpWindow.Info
			{
				description = "There are no rewarded videos at this time. Please try again soon.",
				title = "Sorry, No Videos!",
				type = PopUpWindow.Type.ok
			}, result => { });
		}
	}

	public void BuySpecial()
	{
		AudioController.Play("Button");
		PlayerPrefs.SetInt("RestoreNum", 1);
		Purchaser.instance.BuyProductID("com.gm.starpack6");
	}
}
