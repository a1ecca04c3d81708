using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// A piece of track: its length, the height of its surface, and its comma-separated tags.
/// </summary>
public class TrackSectionDescription : Description
{
	public float length;
	public float height;
	
	private List<string> tags = new List<string>();
	
	public override void InitializeFromXml(XElement element)
	{
		base.InitializeFromXml(element);
		
		length = ParseFloatXmlAttribute(element, "length", 100);
		height = ParseFloatXmlAttribute(element, "height", 0);
		tags.AddRange(ParseStringXmlAttribute(element, "tags", string.Empty).Split(','));
	}
	
	public bool HasTag(string tag)
	{
		return tags.Contains(tag);
	}
}
