using UnityEngine;

/// <summary>
/// Asks for the e-mail a Paymentwall purchase needs, stores it, then runs the purchase that was
/// waiting for it.
/// </summary>
public class ui_win_shopEmail : ui_win_base
{
    public UnityEngine.UI.InputField inputfield_email;

    public System.Action onSubmitAction;

    /// <summary>
    /// An empty field does nothing; the waiting action runs once.
    /// </summary>
    public void Submit()
    {
        var email = inputfield_email.text;

        if (string.IsNullOrEmpty(email))
        {
            return;
        }

        player.ins.saveEmail(email);

        var action = onSubmitAction;
        onSubmitAction = null;
        if (action != null)
        {
            action();
        }

        Close();
    }
}
