/*
 * Tracks every ui_win_base window under this object and opens or closes them by switching their
 * GameObjects on or off. The list is built once in Awake, inactive windows included, and
 * Refresher.Initiate closes them all. In tester mode, destroyed entries are removed from the list
 * before each use.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ui_win : MonoBehaviour {
        
    public CanvasGroup canvasGroup;
    public ui_win_alchemy alchemy;
    public ui_win_mastery mastery;
    public ui_win_sendbird sendbird_global;
    public ui_win_sendbird_china sendbird_china;

    public ui_win_base shop;
    public ui_win_shopEmail paymentwall_email;

    private List<ui_win_base> windows = new List<ui_win_base>();

    void Awake() {
        Refresher.Initiate.AddListener(CloseAll);
        // Windows created after Awake are not tracked.
        windows = GetComponentsInChildren<ui_win_base>(true).ToList();
    }

    public bool isOpening {
        get {
            if (Main.ins.BuildOptions.TesterMod) {
                // Destroyed Unity objects compare equal to null, so RemoveAll drops windows whose
                // objects are gone.
                windows.RemoveAll(x => x == null);
            }
            foreach (var win in windows) {
                if(win.gameObject.activeSelf) {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Closes only the first active window in list order, through its own Close rather than
    /// SetActive.
    /// </summary>
    public void Close() {
        if (Main.ins.BuildOptions.TesterMod) {
            windows.RemoveAll(x => x == null);
        }
        foreach (var win in windows) {
            if(win.gameObject.activeSelf) {
                win.Close();
                return;
            }
        }
    }

    public void CloseAll() {
        if (Main.ins.BuildOptions.TesterMod) {
            windows.RemoveAll(x => x == null);
        }
        foreach (var win in windows) {
            // The null check skips destroyed windows even outside tester mode.
            if(win != null)
                win.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// UnityEvent에서 사용할 수 있도록
    /// </summary>
    public void Open(string name) {
        if (Main.ins.BuildOptions.TesterMod) {
            windows.RemoveAll(x => x == null);
        }
        foreach (var win in windows) {
            // Matches the GameObject's name; only the first window with that name is opened.
            if(win.name == name) {
                win.gameObject.SetActive(true);
                return;
            }
        }
    }

}
