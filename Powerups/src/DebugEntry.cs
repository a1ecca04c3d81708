/*
 * Base menu row: assigning a description stores it and immediately refreshes the row, whose name
 * label shows the description's combined name.
 */
using UnityEngine;

public abstract class DebugEntry : UnityEngine.MonoBehaviour
{
	public UILabel nameLabel;

	public DebugEntryDescription description;

	#region Setup

	public void SetDebugEntryDescription(DebugEntryDescription description)
	{
		this.description = description;

		RefreshEntry();
	}

	public virtual void RefreshEntry()
	{
		nameLabel.text = description.name;
	}

	#endregion
}
