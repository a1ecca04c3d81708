/*
 * Debug action that switches the current localization language to "test".
 */
using UnityEngine;
using System.Xml.Linq;

public class LocalizeTestDebugDescription : DebugActionDescription
{
	public override void InitializeFromXml(XElement element)
	{
		base.InitializeFromXml(element);
	}

	public override void Start()
	{
		Utils.LocalizationUtils.SetCurrentLanguage("test");
	}
}
