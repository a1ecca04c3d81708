/*
 * Debug action that adds the XML "amount" (default 0) to the shared time offset on each run, so
 * repeated runs accumulate.
 */
using UnityEngine;
using System.Xml.Linq;

public class OffsetTimeDebugDescription : DebugActionDescription
{
	public int amount;

	public override void InitializeFromXml(XElement element)
	{
		base.InitializeFromXml(element);

		amount = ParseIntXmlAttribute(element, "amount", 0);
	}

	public override void Start()
	{
		DateTimeManager.instance.timeOffset += amount;
	}
}
