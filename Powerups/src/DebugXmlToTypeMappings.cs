/// <summary>
/// Maps the payload element of a debug entry to its debug description: &lt;OffsetTime/&gt; gives an
/// OffsetTimeDebugDescription.
/// </summary>
public static class DebugXmlToTypeMappings
{
	/// <summary>
	/// Returns null for a name that is not a debug description.
	/// </summary>
	public static Description CreateInstanceFromXmlName(string xmlName)
	{
		return DescriptionDatabase.CreateInstance(xmlName + "DebugDescription") as DebugDescription;
	}
}
