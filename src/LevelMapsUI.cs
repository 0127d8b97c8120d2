/*
 * Keeps the level map in step with saved star counts. On Start it updates every MapLevelUi in the
 * scene with its stars and lock state, then gives the highest unlocked level's Animator the
 * JellyButtonIdle controller. CompleteLevel is static and stores the best star count through the
 * shared progress manager, refreshing the map only while an instance exists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelMapsUI : MonoBehaviour
{
    private static LevelMapsUI _instance;
    /// <summary>
    /// Shared by all instances and by the static CompleteLevel.
    /// </summary>
    private static IMapProgressManager _mapProgressManager = new PlayerPrefsMapProgressManager();

    public void Awake()
    {
        _instance = this;
    }
	
    public void OnDestroy()
    {
	    _instance = null;
    }

    public void Start()
    {
	    Reset();
    }

    private List<MapLevelUi> GetMapLevels()
    {
	    // Finds active MapLevelUi objects on every call and sorts them by Number.
	    return FindObjectsOfType<MapLevelUi>().OrderBy(ml => ml.Number).ToList();
    }

    private void Reset()
    {
	    UpdateMapLevels();
	    PlaceCharacterToLastUnlockedLevel();
    }

    private void UpdateMapLevels()
    {
	    foreach (var ml in GetMapLevels())
	    {
		    ml.UpdateState(_mapProgressManager.LoadLevelStarsCount(ml._levelName, ml.Number), IsLevelLocked(ml._levelName, ml.Number));
	    }
    }

    private void PlaceCharacterToLastUnlockedLevel()
    {
	    // Needs at least one unlocked level in the scene, since Max throws on an empty sequence.
	    int lastUnlockedLevel = GetMapLevels().Where(l => !l.IsLocked).Select(l => l.Number).Max();
	    TeleportToLevelInternal(lastUnlockedLevel);
    }

    public static void CompleteLevel(string name, int number, int starsCount)
    {
	    var progress = _mapProgressManager.LoadLevelStarsCount(name, number);
	    // Keeps the best result: a saved 3 followed by a new 1 stays 3.
	    var maxProgress = Mathf.Max(progress, starsCount);
	    _mapProgressManager.SaveLevelStarsCount(name, number, maxProgress);
	    if (_instance != null)
		    _instance.UpdateMapLevels();

    }

    private static bool IsLevelLocked(string name, int number)
    {
	    // Level 1 is never locked. Level n stays locked while level n-1 of the same name has 0
	    // stars, so completing level 2 with any stars unlocks level 3.
	    return number > 1 && _mapProgressManager.LoadLevelStarsCount(name, number - 1) == 0;
    }

    private void TeleportToLevelInternal(int number)
    {
        var level = GetLevel(number);

        // The level object must carry an Animator.
        var flag = level.gameObject.GetComponent<Animator>();

        flag.runtimeAnimatorController = Resources.Load("JellyButtonIdle") as RuntimeAnimatorController;
    }

    private MapLevelUi GetLevel(int number)
    {
	    // SingleOrDefault returns null when no level has this number and throws if two share it.
	    return GetMapLevels().SingleOrDefault(ml => ml.Number == number);
    }

    
}
