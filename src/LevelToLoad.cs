/*
 * Shows the total stars earned on a map, summing the saved stars for levels 1 to 81 out of 243.
 * LoadLevel stores the map name in PlayerPrefs under mapName and loads scene Map1 asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelToLoad : MonoBehaviour {
    [SerializeField] 
    private string levelName;
    [SerializeField]
    private Text totalStarsText;

    private IMapProgressManager _mapProgressManager = new PlayerPrefsMapProgressManager();


    void Start() {
        totalStarsText.text = $"{LevelPoints}/243";
    }

    private float LevelPoints {
        get {
            int totalStars = 0;

            for (int i = 1; i <= 81; i++)
            {
                totalStars += (_mapProgressManager.LoadLevelStarsCount(levelName, i));
            }

            return totalStars;
        }
    }

    public void LoadLevel() {
        AudioController.Play("Button");
        PlayerPrefs.SetString("mapName", levelName);
        SceneManager.LoadSceneAsync("Map1");
    }
}
