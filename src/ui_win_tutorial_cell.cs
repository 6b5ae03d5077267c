/*
 * One pooled tutorial entry: it shows its tutorial's localized title, names its game object after
 * it, and opens that tutorial when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

using HyperText = Candlelight.UI.HyperText;

public class ui_win_tutorial_cell : SimplePool_element<data_tutorial_element>
{
	#region Instance Variables
	public HyperText text_title;
	#endregion

	#region SimplePool_element
	public override void Instantiate()
	{
		text_title.text = stringFormat.get_language(Data.name);
		gameObject.name = Data.name;
	}
	#endregion

	#region Click
	public void OnClick()
	{
		ui.ins.popup.Add_tutorial(Data.name);
	}
	#endregion
}
