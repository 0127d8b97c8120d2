/*
 * Drives one level button on a map page. UpdateState shows up to three stars and swaps in a lock
 * sprite. A press either reports the lock, or looks up the scene to load in the MapSender asset by
 * map name and Number, saves it and the map page in PlayerPrefs, and hands off to MapCanvasScript.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MapLevelUi : MonoBehaviour
{
    [HideInInspector]
    public string _levelName;
    public int Number;
    private string levelToLoad;

    [SerializeField]
    private GameObject[] stars;
    [SerializeField]
    private Image buttonImage;
    [SerializeField]
    private Sprite _lockSprite;
    [SerializeField] private int mapPage;

    public bool IsLocked;

    [SerializeField] private MapSender _mapSendeRewardSystem;
    private void Awake()
    {
        // The map name is read once in Awake, so a later change to mapName is not seen by this
        // button.
        _levelName = PlayerPrefs.GetString("mapName");
    }

    public void UpdateState(int starsCount, bool isLocked)
    {
        IsLocked = isLocked;
        UpdateStars(starsCount);
        // Only locked buttons change sprite; an unlocked state leaves the current image as it is.
        if(isLocked)
            buttonImage.sprite = _lockSprite;
    }

    private void UpdateStars(int starsCount)
    {
        // A starsCount of 2 shows the first two stars and hides the third; 0 or less hides all
        // three, and above 3 shows all three.
        stars[0].SetActive(starsCount >= 1);
        stars[1].SetActive(starsCount >= 2);
        stars[2].SetActive(starsCount >= 3);
    }

    public void ButtonPressed()
    {
        if (IsLocked)
        {
            MapCanvasScript.Instance.LevelLocked();
            return;
        }

        // Number is 1-based, so button 1 reads index 0 of its array. An unmatched map name leaves
        // levelToLoad unchanged, which is null on the first press.
        switch (_levelName)
        {
            case "LevelOne":
                MapCanvasScript.Instance.levelName.text = "Course Play";
                levelToLoad = _mapSendeRewardSystem.LevelOne[Number - 1];
                break;
            case "LevelTwo":
                MapCanvasScript.Instance.levelName.text = "Hole 'N One";
                levelToLoad = _mapSendeRewardSystem.LevelTwo[Number - 1];
                break;
            case "LevelThree":
                MapCanvasScript.Instance.levelName.text = "Course Play 2";
                levelToLoad = _mapSendeRewardSystem.LevelThree[Number - 1];
                break;
            case "LevelFour":
                MapCanvasScript.Instance.levelName.text = "Movement";
                levelToLoad = _mapSendeRewardSystem.LevelFour[Number - 1];
                break;
        }

        PlayerPrefs.SetString("levelSend", levelToLoad);
        // For map name LevelTwo the key is LevelTwoMapPage.
        var mapPageKey = _levelName + "MapPage";
        Debug.Log("THe name is " + mapPageKey);
        PlayerPrefs.SetInt(mapPageKey, mapPage);
        PlayerPrefs.SetInt("LevelInt", Number);
        MapCanvasScript.Instance.OnIconActivate(Number);

    }
}
