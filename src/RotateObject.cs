using UnityEngine;

public class RotateObject : MonoBehaviour {

	public Vector3 axisSpeed;

	// Update is called once per frame
	void Update () {
        // Multiplying by deltaTime makes axisSpeed degrees per second, whatever the frame rate.
        transform.Rotate(axisSpeed * Time.deltaTime);
	}
}
