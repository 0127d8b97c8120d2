/*
 * Settings panel. Start maps stored preferences onto the sliders and labels, and each Switch
 * method writes the slider's new state back to PlayerPrefs for the next Start to read. The aim
 * switch also updates CameraHolder's static rotation values at once, and the sound switch sets the
 * listener volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour 
{
	[SerializeField]
	private Slider aimSlider = default (Slider);
	[SerializeField]
	private Text aimText = default (Text);
	[SerializeField]
	private Slider autoSlider = default (Slider);
	[SerializeField]
	private Text autoText = default (Text);
	[SerializeField]
	private Slider cinemaSlider = default (Slider);
	[SerializeField]
	private Text cinemaText = default (Text);
	[SerializeField]
	private Slider sfxSlider = default (Slider);
	[SerializeField]
	private Text sfxText = default (Text);

	void Start()
	{
		// GetInt and GetFloat return 0 for a missing key, so a fresh install shows aim, auto aim
		// and cinema as On and sound as off.
		int aimData = PlayerPrefs.GetInt("RotSetVal");
		int autoAimData = PlayerPrefs.GetInt("AutoAimVal");

		int cinemaData = PlayerPrefs.GetInt("CinemaVal");

		float soundFXdata = PlayerPrefs.GetFloat ("SoundFX");

		if (soundFXdata >= 0.1f) {
			sfxSlider.value = 1;
			sfxText.text = "on";
		} else {
			sfxSlider.value = 0;
			sfxText.text = "off";
		}

		// SwitchAim stores 100 for off and -100 for on, so only a positive value reads as Off.
		if (aimData > 0) {
			aimSlider.value = 0;
			aimText.text = "Off";
		} else {
			aimSlider.value = 1;
			aimText.text = "On";
		}

		// Auto aim and cinema store 2 for off and 1 for on, so a value above 1 means Off.
		if (autoAimData > 1) {
			autoSlider.value = 0;
			autoText.text = "Off";
		} else {
			autoSlider.value = 1;
			autoText.text = "On";
		}

		if (cinemaData > 1) {
			cinemaSlider.value = 0;
			cinemaText.text = "Off";
		} else {
			cinemaSlider.value = 1;
			cinemaText.text = "On";
		}



	}

	public void SwitchAim ()
	{
		// The slider value is truncated to an int before the check.
		if ((int)aimSlider.value == 0) {
			PlayerPrefs.SetInt ("RotSetVal", 100);
			aimText.text = "off";
			CameraHolder.RotationSettingsValue = 100;
			CameraHolder.rotationSpeed = 100;
		} else {
			PlayerPrefs.SetInt ("RotSetVal", -100);
			aimText.text = "on";
			CameraHolder.RotationSettingsValue = -100;
			CameraHolder.rotationSpeed = -100;
		}
	}

	public void SwitchAutoAim ()
	{
		if ((int)autoSlider.value == 0) {
			Debug.Log ("Part 1");
			PlayerPrefs.SetInt ("AutoAimVal", 2);
			autoText.text = "off";
		} else {
			Debug.Log ("Part 2");
			PlayerPrefs.SetInt ("AutoAimVal", 1);
			autoText.text = "on";
		}
	}

	public void SwitchCinema ()
	{
		if ((int)cinemaSlider.value == 0) {
			PlayerPrefs.SetInt ("CinemaVal", 2);
			cinemaText.text = "off";
		} else {
			PlayerPrefs.SetInt ("CinemaVal", 1);
			cinemaText.text = "on";
		}
	}

	public void SwitchSound()
	{

		if ((int)sfxSlider.value == 1) {
			// On means a listener volume of 0.15, not full volume.
			AudioListener.volume = 0.15f;
			sfxText.text = "on";

		} else {
			AudioListener.volume = 0;
			sfxText.text = "off";
		}

		// Start treats a saved value of 0.1 or more as on.
		PlayerPrefs.SetFloat ("SoundFX", sfxSlider.value);
	}

	public void RateGame()
	{
		Application.OpenURL("https://store.example/app/mini-golf-stars-tournament");
	}

	public void MoreGame()
	{
		Application.OpenURL("http://store.example/developer");
	}

	public void LikeUs()
	{
		Application.OpenURL("https://social.example/studio");
	}
}
