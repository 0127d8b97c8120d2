/*
 * Shows or hides the serialized bird object: ActivateBird(true) activates it and
 * ActivateBird(false) deactivates it.
 */
using UnityEngine;

public class BirdsEyeControl : MonoBehaviour
{
    [SerializeField]
    private GameObject birdGameObject;

    public void ActivateBird(bool state) {
        if (state) {
            birdGameObject.SetActive(true);
        } else {
            birdGameObject.SetActive(false);
        }
    }
}
