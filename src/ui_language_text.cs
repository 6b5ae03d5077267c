/*
 * Sets the attached HyperText to the localized string for code on each Refresher.UI broadcast, and
 * on enable once the player is loaded. RequireComponent keeps a HyperText present for the lazy
 * lookup.
 */
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

[RequireComponent(typeof(HyperText))]
public class ui_language_text : MonoBehaviour
{
    public string code;
    HyperText _text;

    #region Unity function
    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded) { Refresh_UI(); }
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }
    #endregion

    void Refresh_UI()
    {
        text.text = code.get_language();
    }

    HyperText text
    {
        get
        {
            if (_text == null) { _text = GetComponent<HyperText>(); }
            return _text;
        }
    }
}
