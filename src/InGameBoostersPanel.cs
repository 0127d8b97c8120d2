/*
 * Switches the in-game controls with the ball's state. When the ball stops, the hit button is
 * enabled, the group is fully opaque and boosters 0 and 1 are shown. When it is shot, the reverse
 * happens and boosters 2 and 3 are shown instead.
 */
using UnityEngine;
using Ricimi;

public class InGameBoostersPanel : MonoBehaviour {

	[SerializeField]
	AnimatedButton hitButton;

	[SerializeField]
	CanvasGroup canvasGroup;

	[SerializeField]
	GameObject[] boosterButtons;

	void OnEnable()
	{
		// Subscribes only while enabled, so a disabled panel ignores ball events; boosterButtons
		// needs at least four entries.
		BallBehaviour.OnBallStopped += Stopped;
		BallBehaviour.OnBallShot += Motion;
	}
	void OnDisable()
	{
		BallBehaviour.OnBallStopped -= Stopped;
		BallBehaviour.OnBallShot -= Motion;
	}


	void Stopped()
	{
		hitButton.interactable = true;
		canvasGroup.alpha = 1f;
		boosterButtons[0].SetActive(true);
		boosterButtons[1].SetActive(true);
		boosterButtons[2].SetActive(false);
		boosterButtons[3].SetActive(false);
	}

	void Motion()
	{
		hitButton.interactable = false;
		canvasGroup.alpha = 0.5f;
		boosterButtons[0].SetActive(false);
		boosterButtons[1].SetActive(false);
		boosterButtons[2].SetActive(true);
		boosterButtons[3].SetActive(true);
	}
}
