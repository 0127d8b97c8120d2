using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup shown by PopUpsManger: a title, a description and the buttons its type has. The OK and
/// Yes buttons call YesPressed, the No button NoPressed.
/// </summary>
public class PopUpWindow : MonoBehaviour
{
    public enum Type
    {
        none,
        ok,
        yesNo
    }

    public enum Result
    {
        yes,
        no
    }

    public class Info
    {
        public string title;
        public string description;
        public Type type;
    }

    [SerializeField] private Text titleText;
    [SerializeField] private Text descriptionText;
    [SerializeField] private GameObject okButton;
    [SerializeField] private GameObject yesButton;
    [SerializeField] private GameObject noButton;

    private Action<Result> _callback;

    // A popup shown over another replaces it, and the one replaced gets no answer.
    public void Show(Info info, Action<Result> callback)
    {
        titleText.text = info.title;
        descriptionText.text = info.description;
        okButton.SetActive(info.type == Type.ok);
        yesButton.SetActive(info.type == Type.yesNo);
        noButton.SetActive(info.type == Type.yesNo);
        _callback = callback;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        _callback = null;
        gameObject.SetActive(false);
    }

    public void YesPressed()
    {
        Answer(Result.yes);
    }

    public void NoPressed()
    {
        Answer(Result.no);
    }

    // Hidden before the callback runs, so the callback may show the next popup.
    void Answer(Result result)
    {
        AudioController.Play("Button");
        var callback = _callback;
        Hide();
        if (callback != null) callback(result);
    }
}
