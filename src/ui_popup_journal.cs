/*
 * Paged journal popup for a quest. The localized "info_" text is split on "{np}" into pages. Prev
 * and Next move between the pages, clamped at both ends, and the arrow buttons are disabled at the
 * first and last page. Open resets to the first page and refreshes. While enabled, the popup also
 * refreshes on each Refresher.UI event.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_popup_journal : MonoBehaviour {

    public Text text_title;
    public Text text_contents;

    public Button prev;
    public Button next;

    public Image img_new;

    data_quest_element journal_quest;
    ui_popup.State state;

    string title_string;

    string[] paged_content_strings;
    int total_page;
    int current_page;

    void OnEnable() {
        Refresher.UI.AddListener(Refresh_UI);
    }

    void OnDisable() {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    public void Open(data_quest_element journal_quest, ui_popup.State state) {

        MyDebug.print(journal_quest.name);

        gameObject.SetActive(true);

        this.journal_quest = journal_quest;
        this.state = state;

        // The page is reset before refreshing because init_texts only lowers current_page and
        // never resets it.
        current_page = 0;
        Refresh_UI();

        UIWarningC4.C4full();
    }

    /// <summary>
    /// Also runs on every UI refresh while enabled, rebuilding pages from the current language but
    /// keeping the current page, or the last one if the new text has fewer.
    /// </summary>
    void Refresh_UI() {

        // Refreshes that arrive before any Open find no quest and do nothing.
        if (journal_quest == null) {
            return;
        }

        init_texts();
        refresh_page();

        img_new.gameObject.SetActive(state == ui_popup.State.isNew);
    }

    void init_texts() {
        title_string = stringFormat.get_language(journal_quest.name);

        var quest_info = stringFormat.get_language("info_" + journal_quest.name);

        // "{np}" -> array
        paged_content_strings = quest_info.Split(new string[] { "{np}" }, System.StringSplitOptions.None);
        // Splitting with StringSplitOptions.None keeps empty pieces, so text without "{np}" gives
        // one page and a trailing "{np}" gives an empty last page. total_page is always at least
        // 1.
        total_page = paged_content_strings.Length;
        current_page = Mathf.Min(current_page, total_page - 1);
    }

    void refresh_page() {
        setup_title();
        setup_current_page();
        setup_arrow_button_state();
    }

    void setup_title() {
        text_title.text = title_string;
    }

    void setup_current_page() {
        var paged_info = paged_content_strings[current_page];
        text_contents.text = paged_info;
    }

    void setup_arrow_button_state() {

        // If either arrow button is unassigned, neither button's state is touched.
        if (prev == null) {
            return;
        }

        if (next == null) {
            return;
        }

        if (current_page == 0) {
            prev.interactable = false;
        } else {
            prev.interactable = true;
        }

        // With a single page, both checks hit, so both arrows are disabled.
        if (current_page == total_page - 1) {
            next.interactable = false;
        } else {
            next.interactable = true;
        }
    }

    public void Prev() {
        // Prev on the first page stays at 0 but still redraws.
        current_page--;
        current_page = current_page >= 0 ? current_page : 0;
        refresh_page();
    }

    public void Next() {
        current_page++;
        // Next on the last page stays at total_page - 1.
        current_page = current_page < total_page ? current_page : total_page - 1;
        refresh_page();
    }

    public void Click_Godmod() {
        godmod.ins.Quest_Dond(journal_quest);
    }
}
