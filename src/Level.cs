/*
 * Holds the current level's name and its par, 4 unless set in the inspector; Instance gives the
 * last awoken one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level : MonoBehaviour
{
    public static Level Instance;
    public string levName;

    public int par = 4;

    void Awake()
    {
        Instance = this;
    }


}
