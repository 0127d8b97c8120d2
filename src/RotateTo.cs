using UnityEngine;

public class RotateTo : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Points the object's forward opposite the camera's forward, so it faces the camera,
        // keeping the camera's up.
        transform.rotation = Quaternion.LookRotation(-Camera.main.transform.forward, Camera.main.transform.up);
        // Also locks the screen to landscape whenever this object starts.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
