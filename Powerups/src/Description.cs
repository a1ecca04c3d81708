/*
 * Turns one XML element into a description. InitializeFromXml fills id and name through the static
 * attribute parsers, which are public so any description can use them on its own attributes.
 */
using System.Globalization;
using System.Xml.Linq;

/// <summary>
/// Base of every description read from the game's data file. A missing attribute gives the default
/// that the caller passes.
/// </summary>
public class Description
{
	public int id;
	
	private string _name;
	
	public virtual string name
	{
		get
		{
			return _name;
		}
	}
	
	public virtual void InitializeFromXml(XElement element)
	{
		// An element with no id gets 0.
		id = ParseIntXmlAttribute(element, "id", 0);
		_name = ParseStringXmlAttribute(element, "name", null);
	}
	
	public static string ParseStringXmlAttribute(XElement element, string attributeName, string defaultValue)
	{
		XAttribute attribute = element.Attribute(attributeName);
		
		return attribute != null ? attribute.Value : defaultValue;
	}
	
	public static int ParseIntXmlAttribute(XElement element, string attributeName, int defaultValue)
	{
		string value = ParseStringXmlAttribute(element, attributeName, null);
		
		// A missing attribute gives the default, but a value that is present and not a number,
		// such as "abc", throws FormatException.
		return value != null ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
	}
	
	public static float ParseFloatXmlAttribute(XElement element, string attributeName, float defaultValue)
	{
		string value = ParseStringXmlAttribute(element, attributeName, null);
		
		// The invariant culture reads "1.5" the same way on every device locale.
		return value != null ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
	}
	
	public static bool ParseBoolXmlAttribute(XElement element, string attributeName, bool defaultValue)
	{
		string value = ParseStringXmlAttribute(element, attributeName, null);
		
		// bool.Parse accepts "true" or "False" in any letter case and throws on "1" or "yes".
		return value != null ? bool.Parse(value) : defaultValue;
	}
}
