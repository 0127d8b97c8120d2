using UnityEngine;

/// <summary>
/// Per-stage win amounts, created as an asset from the ScriptableObjects/Amounts menu.
/// </summary>
[CreateAssetMenu(fileName = "AmountData", menuName = "ScriptableObjects/Amounts", order = 2)]
public class StageAmounts : ScriptableObject
{
    public int[] winAmount;            // The victory amount to be added
}
