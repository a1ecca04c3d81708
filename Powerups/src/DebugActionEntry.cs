/*
 * Menu row that runs its action description when clicked, then refreshes its name label.
 */
using UnityEngine;

public class DebugActionEntry : DebugEntry
{
	public DebugActionDescription debugActionDescription
	{
		get
		{
			return description.debug as DebugActionDescription;
		}
	}

	#region Message

	void OnClick()
	{
		debugActionDescription.Start();

		RefreshEntry();
	}
	
	#endregion
}
