/*
 * Manages tab pages under parent_page, paired by index with selectable buttons under
 * parent_button. With allowSwitchOff, opening a tab toggles it and all tabs may be closed.
 * Otherwise exactly one page is open and its button is made non-interactable. page_opened reports
 * the first active page or -1, and the input handlers use it to decide whether to close tabs.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class ui_global_tab : MonoBehaviour {

    public Transform parent_page;
    public Transform parent_button;
    public bool allowSwitchOff;

    private List<GameObject> _tab_pages = new List<GameObject>();
    private List<ui_button_selectable> _tabs_buttons = new List<ui_button_selectable>();

    public List<GameObject> tab_pages
    {
        get
        {
            // Filled lazily from the direct children on first use; an empty parent is scanned
            // again on every access.
            if (_tab_pages.Count == 0)
            {
                foreach (Transform tr in parent_page)
                {
                    _tab_pages.Add(tr.gameObject);
                }
            }
            return _tab_pages;
        }
    }
    public List<ui_button_selectable> tab_buttons
    {
        get
        {
            if (_tabs_buttons.Count == 0)
            {
                _tabs_buttons = parent_button.GetComponentsInChildren<ui_button_selectable>().ToList();
            }
            return _tabs_buttons;
        }
    }

    public int page_opened
    {
        get
        {
            int max = tab_pages.Count;
            for (int i = 0; i < max; i++)
            {
                if (tab_pages[i].activeSelf)
                {
                    return i;
                }
            }
            return -1;
        }
    }
    private int element_num
    {
        get
        {
            // Pages and buttons are paired by index, so only the shorter count is touched.
            return Mathf.Min(tab_pages.Count, tab_buttons.Count);
        }
    }

    // Use this for initialization
    void Awake ()
    {
        // Starts with all pages closed, or with the first page open when a page must always be
        // shown.
        if (allowSwitchOff)
        {
            Close_All();
        }
        else
        {
            Open_Page(0);
        }
    }
    public void Open_Page(int no)
    {
        int max = element_num;
        bool b;
        for (int i = 0; i < max; i++)
        {
            if (allowSwitchOff)
            {
                // The requested page opens only if it was closed, and every other page closes, so
                // tapping the open tab closes it.
                b = i == no && !tab_pages[i].activeSelf;
                tab_pages[i].SetActive(b);
                tab_buttons[i].selected = b;
            }
            else
            {
                b = i == no;
                tab_pages[i].SetActive(b);
                // The open tab's button is disabled so it cannot be pressed again.
                tab_buttons[i].GetComponent<Button>().interactable = !b;
            }
        }
    }

    public void Close_All()
    {
        int max = element_num;
        for (int i = 0; i < max; i++)
        {
            tab_pages[i].SetActive(false);
            tab_buttons[i].selected = false;
        }
    }
}
