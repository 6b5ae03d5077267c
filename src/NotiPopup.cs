/*
 * Shows a one-button notice: Open fills both texts, shows the panel and stores a callback that the
 * button click runs once before hiding the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotiPopup : MonoBehaviour
{
    public GameObject panel;
    public Text text_info;
    public Text text_button;

    public System.Action result;

    private void Awake()
    {
        panel.SetActive(false);
    }
    public void Open(string text_info, string text_button, System.Action reseult)
    {
        panel.SetActive(true);
        result = reseult;
        this.text_info.text = text_info;
        this.text_button.text = text_button;
    }

    public void OnClick_Yes()
    {
        // With no stored callback the click does nothing, so the panel stays open.
        if (result != null)
        {
            result();
            result = null;
            panel.SetActive(false);
        }
    }
}
