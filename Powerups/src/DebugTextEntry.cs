/*
 * Row with a text field bound to a text debug behaviour: refreshing shows its current text, and
 * submitting stores the input and then reads it back.
 */
using UnityEngine;

public class DebugTextEntry : DebugEntry 
{
	public UIInput textInput;

	#region Setup

	public override void RefreshEntry()
	{
		base.RefreshEntry();

		RefreshText();
	}

	#endregion

	#region Data

	public DebugTextDescription debugTextDescription
	{
		get
		{
			return description.debug as DebugTextDescription;
		}
	}

	public void RefreshText()
	{
		textInput.text = debugTextDescription.GetText();
	}
	
	public void OnSubmit(string text)
	{
		debugTextDescription.SetText(text);

		// Reading back after setting shows what the behaviour actually kept, not just what was
		// typed.
		RefreshText();
	}
	
	#endregion
}
