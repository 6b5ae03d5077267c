/*
 * Logs one message for a button click and another for a press.
 */
using CurrencySystem;
using UnityEngine;
using UnityEngine.UI;

public class UI_Test : MonoBehaviour {
    Button but;

    public void OnClick()
    {
        Debug.Log("Clicked!!");
    }

    public void OnPressing()
    {
        Debug.Log("Pressed!!");
    }
}
