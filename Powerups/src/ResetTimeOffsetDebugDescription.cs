/*
 * Debug action that sets the shared time offset back to zero, clearing any accumulated offset.
 */
using UnityEngine;
using System.Xml.Linq;

public class ResetTimeOffsetDebugDescription : DebugActionDescription
{
	public override void InitializeFromXml(XElement element)
	{
		base.InitializeFromXml(element);
	}
	
	public override void Start()
	{
		DateTimeManager.instance.timeOffset = 0;
	}
}
