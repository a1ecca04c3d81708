using Newtonsoft.Json;

/// <summary>
/// Base of the social network's JSON answers: Initialize fills the node's public fields from JSON
/// text, and ToJSONString writes them back.
/// </summary>
public abstract class JSONNode
{
	public void Initialize(string json)
	{
		if (!string.IsNullOrEmpty(json))
		{
			JsonConvert.PopulateObject(json, this);
		}
	}
	
	public string ToJSONString(bool pretty)
	{
		return JsonConvert.SerializeObject(this, pretty ? Formatting.Indented : Formatting.None);
	}
}
