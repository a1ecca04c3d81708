/*
 * Pairs a menu entry with one debug behaviour parsed from its XML children; the displayed name is
 * the entry's own name followed by that behaviour's name.
 */
using System.Xml.Linq;

public class DebugEntryDescription : Description
{
	public DebugDescription debug;

	public override string name
	{
		get 
		{
			return base.name + debug.name;
		}
	}

	public override void InitializeFromXml(XElement element)
	{
		base.InitializeFromXml(element);

		// Takes the first child whose element name maps to a DebugDescription. Later children are
		// ignored, and with no match debug stays unset.
		foreach (XElement childElement in element.Elements())
		{
			if (childElement != null)
			{
				DebugDescription childDescription = DebugXmlToTypeMappings.CreateInstanceFromXmlName( childElement.Name.ToString()) as DebugDescription;

				if(childDescription != null)
				{
					childDescription.InitializeFromXml(childElement);

					debug = childDescription;
					break;
				}
			}
		}
	}
}
