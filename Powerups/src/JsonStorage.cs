/*
 * Persists JSON nodes as strings in PlayerPrefs under the prefix plus the node's short type name;
 * for example, prefix "save_" and type Profile give the key "save_Profile".
 */
using UnityEngine;

public class JsonStorage
{
	private string prefix;

	public JsonStorage(string prefix)
	{
		this.prefix = prefix;
	}

	public bool Has<T>()
	{
		string key = prefix + typeof(T).Name;
		return PlayerPrefs.HasKey(key);
	}

	public void Store(JSONNode node)
	{
		// Uses the node's runtime type, so a subclass instance is stored under the subclass name
		// and must be retrieved with that type.
		string key = prefix + node.GetType().Name;
		string value = node.ToJSONString(false);

		PlayerPrefs.SetString(key, value);
	}

	public T Retrieve<T>() where T : JSONNode, new()
	{
		// If no value, just return null
		if (!Has<T>())
			return null;

		string key = prefix + typeof(T).Name;
		string value = PlayerPrefs.GetString(key);

		T t = new T();
		t.Initialize(value);

		return t;
	}

	public void Clear<T>()
	{
		string key = prefix + typeof(T).Name;
		PlayerPrefs.DeleteKey(key);
	}

}
