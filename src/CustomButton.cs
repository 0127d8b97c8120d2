/*
 * Sets a button's interactable state and fades its text group to half alpha while disabled. Awake
 * applies the serialized starting state.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomButton : MonoBehaviour
{
    [SerializeField] private bool isEnabled;
    [SerializeField] private Button button;
    [SerializeField] private CanvasGroup textGroup;

    // Start is called before the first frame update
    void Awake()
    {
        SetEnabled(isEnabled);
    }

    public void SetEnabled(bool state) {
        button.interactable = state;

        textGroup.alpha = state ? 1 : 0.5f;
        isEnabled = state;
    }
}
