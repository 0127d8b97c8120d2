/*
 * Shows the first tutorial once. Start destroys it when tutOver is 1 or more, and a tap destroys
 * it and sets tutOver.
 */
using UnityEngine;

public class GUITut1 : MonoBehaviour
{
    public GameObject firstTut;

    public GameObject tutContain;

    public void Start()
    {
        if (PlayerPrefs.GetInt("tutOver") >= 1)
        {
            Destroy(firstTut);
        }
        else
        {
            tutContain.SetActive(true);
        }
    }

    public void ButtonTap()
    {
        Destroy(firstTut);
        PlayerPrefs.SetInt("tutOver", 1);
    }
}
