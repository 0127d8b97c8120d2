using UnityEngine;

[CreateAssetMenu(fileName = "RewardData", menuName = "ScriptableObjects/Rewards", order = 1)]
public class RewardSystem : ScriptableObject
{
    public int _levelOneAmount;                 //Amount of stages in Level 1 Map             
    public int _levelTwoAmount;                 //Amount of stages in Level 2 Map
    public int _levelThreeAmount;               //Amount of stages in Level 3 Map
    public int _levelFourAmount;                //Amount of stages in Level 4 Map
    /// <summary>
    /// Entry i is the XP span of level i; reaching level N requires at least N + 1 entries.
    /// </summary>
    public int[] _requiredXPPerLevel;
    public int[] _starRewards;
}
