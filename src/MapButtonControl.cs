/*
 * Greys out the button for the map the player is on, using the map name saved in "mapName":
 * LevelOne through LevelFour pick buttons 0 to 3, and any other value changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapButtonControl : MonoBehaviour
{
    /// <summary>
    /// Needs at least four entries, ordered to match LevelOne through LevelFour.
    /// </summary>
    [SerializeField] private Button[] mapButton;    // The map buttons there are

    private void Start()
    {
            switch (PlayerPrefs.GetString("mapName"))
        {
            case "LevelOne":            // Called if the current map is LevelOne
                // Turning off only the Button component leaves its image drawn unchanged, so the
                // alpha is lowered by hand below.
                mapButton[0].enabled = false;
                // Color is a struct, so it is copied, edited and assigned back; image.color.a
                // cannot be set directly.
                Color tempColor = mapButton[0].image.color;
                tempColor.a = 0.5f;
                mapButton[0].image.color = tempColor;
                    break;
            case "LevelTwo":
                    mapButton[1].enabled = false;
                Color tempColor1 = mapButton[1].image.color;
                tempColor1.a = 0.5f;
                mapButton[1].image.color = tempColor1;
                break;
            case "LevelThree":
                    mapButton[2].enabled = false;
                Color tempColor2 = mapButton[2].image.color;
                tempColor2.a = 0.5f;
                mapButton[2].image.color = tempColor2;
                break;
            case "LevelFour":
                    mapButton[3].enabled = false;
                Color tempColor3 = mapButton[3].image.color;
                tempColor3.a = 0.5f;
                mapButton[3].image.color = tempColor3;
                break;
        }
    }

}
