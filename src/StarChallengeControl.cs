using UnityEngine;

/// <summary>
/// Hole loader of the challenge scenes. Holes are put in place from the list in order, as GameStart
/// does, wrapping round after the last one.
/// </summary>
public class StarChallengeControl : MonoBehaviour
{
    public static StarChallengeControl Instance;

    // Prefab paths under Resources, as the levelSend key holds for GameStart.
    [SerializeField] private string[] levels;

    private int levelIndex;

    void Awake()
    {
        Instance = this;
        // Put in place now so Level.Instance is set before the challenge controllers' Start.
        PutLevel();
    }

    public void LoadNextLevel()
    {
        levelIndex = (levelIndex + 1) % levels.Length;
        PutLevel();

        if (MatchInfo.LastModeType == MatchInfo.ModeType.ThreeStars)
            ThreeStarControlScript.Instance.RestartNextLevel();
        else
            HNOUIControlScript.Instance.RestartNextLevel();
    }

    void PutLevel()
    {
        if (Level.Instance != null)
        {
            Destroy(Level.Instance.gameObject);
        }

        var newLevelInstance = Instantiate(Resources.Load(levels[levelIndex]) as GameObject);
        newLevelInstance.SetActive(true);
    }
}
