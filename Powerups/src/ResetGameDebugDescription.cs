/*
 * Debug action that asks the main controller to delete the saved game.
 */
using UnityEngine;
using System.Xml.Linq;

public class ResetGameDebugDescription : DebugActionDescription
{
	public override void InitializeFromXml(XElement element)
	{
		base.InitializeFromXml(element);
	}

	public override void Start()
	{
		MainController.instance.DeleteSave();
	}
}
