using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the show, confirm and cancel actions of one warning dialog; any of them may be null and is
/// then skipped.
/// </summary>
public class ui_warning_element
{
    private System.Action event_warning;
    private System.Action event_agree;
    private System.Action event_cancel;

    #region Constructor
    public ui_warning_element(System.Action event_warning, System.Action event_agree, System.Action event_cancel)
    {
        this.event_warning = event_warning;
        this.event_agree = event_agree;
        this.event_cancel = event_cancel;
    }
    #endregion

    #region Function
    public void Play() { if (event_warning != null) { event_warning(); } }
    public void Agree() { if (event_agree != null) { event_agree(); } }
    public void Close() { if (event_cancel != null) { event_cancel(); } }
    #endregion
}
