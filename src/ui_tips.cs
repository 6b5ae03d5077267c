/*
 * Keeps a stack of warning dialogs that share one panel. Each Add pushes an entry whose setup
 * action fills the texts and chooses the buttons, and then the newest entry is shown. Agree runs
 * the top entry's agree callback and pops it. Close does the same with the cancel callback, but
 * only when the shown dialog has a cancel label. After either, the entry below is shown again, or
 * the panel hides when none remain.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;



public class ui_warning_element
{

    public Action event_action;

    /// <summary>
    /// 동의
    /// </summary>
    public Action event_agree;

    /// <summary>
    /// 취소
    /// </summary>
    public Action event_cancel;

    /// <summary>
    /// Any of the three callbacks may be null, and Play, Agree and Close then do nothing for it.
    /// </summary>
    public ui_warning_element(Action event_action, Action event_agree, Action event_cancel)
    {
        this.event_action = event_action;
        this.event_agree = event_agree;
        this.event_cancel = event_cancel;
    }


    public void Play()
    {
        if (event_action != null)
            event_action();

    }

    public void Agree()
    {
        if (event_agree != null)
            event_agree();
    }

    public void Close()
    {
        if (event_cancel != null)
            event_cancel();
    }
}

public class ui_warning : MonoBehaviour
{
    public GameObject Panel;

    public GameObject button_agree;
    public GameObject button_next;

    public Text text_info;
    public Text text_agree;
    public Text text_cancel;
    public Text text_next;

    /// <summary>
    /// Set by the setup of the most recently shown entry; true only when that entry has a cancel
    /// label.
    /// </summary>
    private bool CanClose;

    List<ui_warning_element> list_actions = new List<ui_warning_element>();

    public bool isOpened
    {
        get
        {
            return Panel.activeSelf;
        }
    }

    /// <summary>
    /// The empty cancel label gives a single "next" button dialog, which Close cannot dismiss.
    /// </summary>
    public void Add(string info, string agree, Action event_agree, params object[] options)
    {
        Add(info, agree, string.Empty, event_agree, null, options);
    }

    public void Add(string info, string agree, string cancel, Action event_agree, params object[] options)
    {
        Add(info, agree, cancel, event_agree, null, options);
    }

    public void Add(string info, string agree, string cancel, Action event_agree, Action event_cancel, params object[] options)
    {
        // The setup is deferred and runs each time this entry becomes the top one, so its texts
        // are applied again when it is returned to.
        Action action = () =>
        {
            text_info.text = stringFormat.get_language(info, options);

            // With cancel "no", the agree and cancel pair is shown. With an empty cancel, only the
            // next button is shown, and it carries the agree label.
            if (!string.IsNullOrEmpty(cancel))
            {
                button_agree.SetActive(true);
                button_next.SetActive(false);
                text_agree.text = stringFormat.get_language(agree);
                text_cancel.text = stringFormat.get_language(cancel);
                CanClose = true;
            }
            else
            {
                button_agree.SetActive(false);
                button_next.SetActive(true);
                text_next.text = stringFormat.get_language(agree);
                CanClose = false;
            }

        };
        list_actions.Add(new ui_warning_element(action, event_agree, event_cancel));

        Play();
    }

    private void Play()
    {
        var num = list_actions.Count;

        if (num <= 0)
        {
            Panel.SetActive(false);
            return;
        }
        else {
            Panel.SetActive(true);
            // Only the last added entry is shown, so dialogs come back in reverse order of adding.
            list_actions[num - 1].Play();
        }
    }

    public void Agree()
    {
        var num = list_actions.Count;
        // Expects at least one entry. The callback runs before removal, so if it calls Add,
        // RemoveAt(num - 1) still removes this entry and leaves the new one on top.
        list_actions[num - 1].Agree();

        if (list_actions.Count > 0)
            list_actions.RemoveAt(num - 1);

        Play();
    }

    public void Close()
    {

        // Ignored for agree-only dialogs, so they can only be left through Agree.
        if (!CanClose)
            return;
        var num = list_actions.Count;

        if (num > 0)
            list_actions[num - 1].Close();

        if (list_actions.Count > 0)
            list_actions.RemoveAt(num - 1);

        Play();
    }
}
