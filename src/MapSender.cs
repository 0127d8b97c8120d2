/*
 * Asset holding, per map, the ordered scene names that MapLevelUi indexes by level number minus
 * one.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MapSender", menuName = "ScriptableObjects/MapSender", order = 2)]
public class MapSender : ScriptableObject
{
    public string[] LevelOne;
   
    public string[] LevelTwo;
    
    public string[] LevelThree;
    
    public string[] LevelFour;
}
