/*
 * Runs when the loading scene starts. On the first launch it migrates or seeds saved preferences,
 * on later launches it restores the audio volume from the saved sound setting, and in every case
 * it increments a launch counter. Instance is set in Awake so other scripts can start the LoadMenu
 * coroutine or call LoginViaFB through it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;
using Facebook.Unity;

public class Loading : MonoBehaviour
{
    public static Loading Instance;

    public GameObject loadingPanel;

    
    private void Awake()
    {
        Instance = this;
       
    }

    private void Start()
    {
        // The hasUpgraded flag chooses between first-run setup and restoring the volume; SetSound
        // is skipped on the Upgrade path.
        if (!PlayerPrefs.HasKey("hasUpgraded"))
        {
            Upgrade();
        }
        else
        {
            SetSound();
        }

        Rate();

       
    }

    void SetSound()
    {
        var sound = PlayerPrefs.GetFloat("SoundFX");

        // Any saved value of 0.1 or more gives the fixed 0.15 volume and anything lower mutes; a
        // missing key reads as 0, so it mutes.
        if (sound >= 0.1f)
        {
            AudioListener.volume = 0.15f;
        }
        else
            AudioListener.volume = 0.0f;
    }

    /// <summary>
    /// Must be started with StartCoroutine; it waits two seconds, then loads MainMenu
    /// asynchronously.
    /// </summary>
    public IEnumerator LoadMenu()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadSceneAsync("MainMenu");
    }

 
   
    /// <summary>
    /// Players with an OldSchool key keep their data and get infinite lives, with rotation mapped
    /// from their aim setting (AimControlNum 1 gives -100, otherwise 100) and boosters unlocked if
    /// any of the three listed keys exists. New players get 10 Boosters, 100 Stars, rotation -100
    /// and full sound.
    /// </summary>
    void Upgrade()
    {
        if (PlayerPrefs.HasKey("OldSchool"))
        {
            PlayerPrefs.SetInt("infiniteLives", 1);

            if (PlayerPrefs.GetInt("AimControlNum") == 1)
                PlayerPrefs.SetInt("RotSetVal", -100);
            else
                PlayerPrefs.SetInt("RotSetVal", 100);

            if (PlayerPrefs.HasKey("com.gm.everything"))
            {
                PlayerPrefs.SetInt("infiniteLives", 1);
                PlayerPrefs.SetInt("infiniteBoosters", 1);
                return;
            }

            if (PlayerPrefs.HasKey("com.gm.jump"))
            {
                PlayerPrefs.SetInt("infiniteBoosters", 1);
                return;
            }

            if (PlayerPrefs.HasKey("com.gm.retry"))
            {
                PlayerPrefs.SetInt("infiniteBoosters", 1);
                return;
            }

        }
        else
        {
            StoreManager.instance.CreditBalance("Boosters", 10);
            StoreManager.instance.CreditBalance("Stars", 100);
            PlayerPrefs.SetInt("RotSetVal", -100);
            AudioListener.volume = 0.15f;
            PlayerPrefs.SetFloat("SoundFX", 1f);

        }
        PlayerPrefs.SetInt("hasUpgraded", 1);
    }

    private void Rate()
    {
        // Counts loading-scene starts; a missing key reads as 0, so the first run stores 1.
        var count = PlayerPrefs.GetInt("RateNumber");
        count += 1;
        PlayerPrefs.SetInt("RateNumber", count);
    }

    public void LoginViaFB()
    {
        AudioController.Play("Button");
        FacebookController.Instance.Login();
    }
}
