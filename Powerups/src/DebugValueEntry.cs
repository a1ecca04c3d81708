/*
 * Row with a numeric field bound to a float debug behaviour; it formats and parses with the
 * invariant culture, so "0.5" round-trips under any device locale.
 */
using UnityEngine;
using System.Globalization;

public class DebugValueEntry : DebugEntry 
{
	public UIInput valueInput;

	#region Setup

	public override void RefreshEntry()
	{
		base.RefreshEntry();

		RefreshValue();
	}

	#endregion

	#region Data

	public DebugValueDescription debugValueDescription
	{
		get
		{
			return description.debug as DebugValueDescription;
		}
	}

	public void RefreshValue()
	{
		valueInput.text = debugValueDescription.GetValue().ToString(CultureInfo.InvariantCulture);
	}
	
	public void OnSubmit(string text)
	{
		float parseValue;
		// NumberStyles.Any also accepts thousands separators, so "1,000.5" gives 1000.5.
		// Unparseable text such as "abc" leaves the value unchanged, and the field reverts.
		bool success = float.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out parseValue);
		if(success)
		{
			debugValueDescription.SetValue(parseValue);
		}

		RefreshValue();
	}
	
	#endregion
}
