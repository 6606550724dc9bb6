/*
 * Handles a row of tabs, each paired with the button at the same index in buttons. nextTab and
 * previousTab step currentTab within the bounds of tabs, then select and click that button.
 * selectTab shows one tab and makes only its button non-interactable. canChangeTab can block
 * stepping.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class uiTabScript : MonoBehaviour
{
    public GameObject[] tabs;
    public Button[] buttons;
    public int currentTab;
    public bool canChangeTab = true;

    //Select which button/Tab the player starts on
    public void setFirstElement(GameObject firstElement)
    {
        // Clearing the selection first makes the EventSystem treat this as a new selection even if
        // firstElement was already selected.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(firstElement);
    }

    public void enableTabButtons(bool enableThem)
    {
        canChangeTab = enableThem;
    }
    public void setTab(int tab)
    {
        // Only records the index; which tab is visible changes only through selectTab.
        currentTab = tab;
    }
    public void nextTab()
    {
        if (canChangeTab)
        {
            if (currentTab < tabs.Length - 1)
            {
                currentTab++;
                buttons[currentTab].Select();
                buttons[currentTab].onClick.Invoke();
            }
        }
    }
    public void previousTab()
    {
        if (canChangeTab)
        {
            if (currentTab > 0)
            {
                currentTab--;
                buttons[currentTab].Select();
                buttons[currentTab].onClick.Invoke();
            }
        }
    }
    public void selectTab(int button)
    {
        //set all tabs inactive except for selected
        for (int i = 0; i < tabs.Length; i++)
        {
            if (i == button)
            {
                tabs[i].SetActive(true);
                buttons[i].interactable = false;
            }
            else
            {
                tabs[i].SetActive(false);
                buttons[i].interactable = true;
            }
        }
    }
}
