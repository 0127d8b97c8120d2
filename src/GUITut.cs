/*
 * Shows the hole tutorial once. Start destroys it when holetutOver is 1, and a tap destroys it and
 * sets that flag.
 */
using UnityEngine;

public class GUITut : MonoBehaviour
{
    public GameObject guiTut;

    public GameObject tutContain;

    public void Start()
    {
        if (PlayerPrefs.GetInt("holetutOver") == 1)
        {
            Destroy(guiTut);
        }
        else
        {
            tutContain.SetActive(true);
        }
    }

    public void ButtonTap()
    {
        Destroy(guiTut);
        PlayerPrefs.SetInt("holetutOver", 1);
    }
}
