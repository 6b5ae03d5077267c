/*
 * Tutorial popup. The prefab for a code is instantiated under Content, and each of its direct
 * children is one page. Only one page is active at a time. The title uses the code as its language
 * key, and each page's text uses the code plus an underscore and a three-digit page number. Next
 * and Before clamp to the page range. The next button shows on every page but the last, and the
 * close button shows only on the last.
 */
using UnityEngine;
using Candlelight.UI;
using System.Collections.Generic;
using UnityEngine.UI;

public class ui_popup_tutorial : MonoBehaviour {

    public Transform Content;
    GameObject prefab;
    List<GameObject> prefab_pages;

    string code;
    int page_now;
    int page_cnt;

    public Button button_before;
    public GameObject button_next;
    public GameObject button_close;

    public HyperText text_title;
    public HyperText text_info;

    public Animator anim_prefab;
    public Animator anim_text;

    /// <summary>
    /// Queues every tutorial tied to the reached rank as a popup of its own, shown in turn, in place
    /// of this entry; with none it moves to the next popup.
    /// </summary>
    public void Open_Rank_Reached(int reached_rank) {

        var list = data.ins.tutorial.Get_Reached_Rank_Tutorial(reached_rank);
        if (list.Count == 0) {
            ui.ins.popup.Next();
            return;
        }

        ui.ins.popup.Next();
        // Popups show newest first, so the tutorials are queued last to first.
        list.Reverse();
        foreach (var element in list) {
            ui.ins.popup.Add_tutorial(element.name);
        }

    }

    public void Open(string code) {

        gameObject.SetActive(true);

        this.code = code;

        var prefab_origin = data.ins.tutorial.Get_Dic(code);
        // An unknown code skips straight to the next popup.
        if (prefab_origin == null) {
            ui.ins.popup.Next();
            return;
        }

        // The previous tutorial's instance is destroyed, so only one lives under Content.
        if (prefab != null) {
            Destroy(prefab.gameObject);
        }
        prefab = (GameObject)Instantiate(prefab_origin);
        prefab.transform.SetParent(Content, false);
        prefab.transform.localPosition = Vector3.zero;
        
        prefab_pages = new List<GameObject>();
        foreach(Transform child in prefab.transform) {
            prefab_pages.Add(child.gameObject);
        }
        page_cnt = prefab_pages.Count;

        text_title.text = stringFormat.get_language(code);

        Open_Page(0);
    }

    void Open_Page(int no) {

        no = Mathf.Clamp(no, 0, page_cnt - 1);

        // Page 2 reads the key code + "_002".
        text_info.text = stringFormat.get_language(code + "_" + no.ToString("000"));

        button_next.SetActive(no < page_cnt - 1);
        button_close.SetActive(no >= page_cnt - 1);
        button_before.interactable = no > 0;

        // Both animators are retriggered on every page change, including a clamped one.
        anim_prefab.SetTrigger("play");
        anim_text.SetTrigger("play");

        for (int i = 0; i<page_cnt; i++) {
            prefab_pages[i].SetActive(i == no);
        }

        page_now = no;
    }

    public void Next() {
        Open_Page(page_now + 1);
    }

    public void Before() {
        Open_Page(page_now - 1);
    }

    public void Close() {
        // Close advances the popup queue first, then calls UIWarningC4.C4full.
        ui.ins.popup.Next();
        UIWarningC4.C4full();
    }

}
