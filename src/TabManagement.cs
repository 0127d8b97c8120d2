/*
 * Switches among the shop's five tabs: each public button method passes its tab to ShowTab, which
 * plays the button sound and then sets active only the tab whose reference matches. There is no
 * duplicate check, so each Awake overwrites the static instance, which
 * HNOUIControlScript.CallStore uses to open the booster tab.
 */
using UnityEngine;

/// <summary>
/// The shop's tabs: each button shows its own tab and hides the others.
/// </summary>
public class TabManagement : MonoBehaviour
{
    public static TabManagement instance;

    [SerializeField] private GameObject starTab;
    [SerializeField] private GameObject boosterTab;
    [SerializeField] private GameObject livesTab;
    [SerializeField] private GameObject laserTab;
    [SerializeField] private GameObject ballTab;

    void Awake()
    {
        instance = this;
    }

    public void starButton()
    {
        ShowTab(starTab);
    }

    public void boosterButton()
    {
        ShowTab(boosterTab);
    }

    public void LivesButton()
    {
        ShowTab(livesTab);
    }

    public void LazerButton()
    {
        ShowTab(laserTab);
    }

    public void ballButton()
    {
        ShowTab(ballTab);
    }

    void ShowTab(GameObject tab)
    {
        AudioController.Play("Button");
        foreach (var item in new[] { starTab, boosterTab, livesTab, laserTab, ballTab })
        {
            item.SetActive(item == tab);
        }
    }
}
