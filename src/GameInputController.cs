/*
 * Base class for input scripts: Update calls the virtual ControllerUpdate every frame, because
 * canWork always returns true.
 */
using UnityEngine;

public class GameInputController : MonoBehaviour {
    public static bool IsEnabled;

    protected bool canWork {
        get {
            return true;
        }
    }

    public void Update() {
        if (canWork) {
            ControllerUpdate();
        }
    }

    public virtual void ControllerUpdate() { }
}
