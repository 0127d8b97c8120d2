/*
 * Smooths the frame time in each Update and draws it in OnGUI as milliseconds and frames per
 * second at the top left, with the current level's name at the top right.
 */
using UnityEngine;

public class FPSTest : MonoBehaviour {

    float deltaTime = 0.0f;


    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update()
    {
        // Moves 10% of the way toward the latest frame time, so 0.020 followed by a 0.030 frame
        // becomes 0.021.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        if (PlayerPrefs.HasKey("UnlimitedBoosters"))
            return;
    }

    void OnGUI()
    {

        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        //Drawing FPS
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        // The font size scales with screen height; at 1080 pixels the integer math gives 43.
        style.fontSize = h * 4 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);

        //Drawing level num
        Rect trect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperRight;
        style.fontSize = h * 4 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
        string ttext = Level.Instance.levName;
        GUI.Label(trect, ttext, style);
    }
}
