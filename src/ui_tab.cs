/*
 * Pairs page objects under parent_page with buttons under parent_button by index and shows one
 * page at a time. With allowSwitchOff, opening the current page closes it and Awake starts with
 * every page closed. Without it, Awake opens page 0 and the open page's button is disabled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ui_tab : MonoBehaviour
{
    public Transform parent_page;
    public Transform parent_button;
    public bool allowSwitchOff;

    private int page_now;

    List<GameObject> _tab_pages = new List<GameObject>();
    List<Button> _tabs_buttons = new List<Button>();

    #region Unity function
    void Awake()
    {
        if (allowSwitchOff)
        {
            Close_All();
        }
        else
        {
            Open_Page(0);
        }
    }
    #endregion

    public List<GameObject> tab_pages
    {
        get
        {
            // The children are gathered on first use and cached; an empty list is scanned again on
            // every access.
            if (_tab_pages.Count == 0)
            {
                foreach (Transform child in parent_page) { _tab_pages.Add(child.gameObject); }
            }
            return _tab_pages;
        }
    }

    public List<Button> tab_buttons
    {
        get
        {
            if (_tabs_buttons.Count == 0) { _tabs_buttons = parent_button.GetComponentsInChildren<Button>(true).ToList(); }
            return _tabs_buttons;
        }
    }

    int element_num
    {
        get
        {
            // Only indexes that have both a page and a button are handled, so 4 pages and 3
            // buttons use 3.
            return Mathf.Min(tab_pages.Count, tab_buttons.Count);
        }
    }

    public void Open_Page(int no)
    {
        int num = element_num;
        if (allowSwitchOff)
        {
            no = Mathf.Clamp(no, -1, num);
            // Reopening the current page closes everything: with page_now at 2, Open_Page(2) hides
            // every page and sets page_now to -1.
            if (page_now == no) { no = -1; }
        }
        else
        {
            no = Mathf.Clamp(no, 0, num);
        }

        bool valid;
        int page_prev = page_now;
        for (int i = 0; i < num; i++)
        {
            if (allowSwitchOff)
            {
                // Every button stays usable, so the open page's button can close it again.
                valid = i == no && page_prev != no;
                tab_pages[i].SetActive(valid);
                tab_buttons[i].interactable = true;
            }
            else
            {
                valid = i == no;
                tab_pages[i].SetActive(valid);
                tab_buttons[i].interactable = !valid;
            }
        }

        page_now = no;
    }

    public void Close_All()
    {
        Open_Page(-1);
    }
}
