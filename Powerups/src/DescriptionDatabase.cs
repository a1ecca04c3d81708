/*
 * Load reads the text resource, builds one description per child of the root through
 * CreateInstance, and initializes each from its element. It then stores an ordered list and an
 * index by id. The Find methods read those two collections, so they need Load to have run first.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Every description of the game's data file, loaded once, in file order. An element's name is its
/// class's name without "Description", in the global or the Powerups namespace.
/// </summary>
public static class DescriptionDatabase
{
	private const string DATA_FILE = "Descriptions";
	
	private static List<Description> descriptions;
	private static Dictionary<int, Description> descriptionsById;
	
	public static void Load()
	{
		// A second call returns at once. The static fields are set only after the whole file
		// parses, so a Load that throws leaves them null and can be called again.
		if (descriptions != null)
		{
			return;
		}
		
		List<Description> loadedDescriptions = new List<Description>();
		Dictionary<int, Description> loadedDescriptionsById = new Dictionary<int, Description>();
		TextAsset dataFile = (TextAsset)Resources.Load(DATA_FILE);
		
		foreach (XElement element in XDocument.Parse(dataFile.text).Root.Elements())
		{
			Description description = CreateInstance(element.Name.LocalName + "Description");
			if (description == null)
			{
				throw new InvalidOperationException("No description class for <" + element.Name.LocalName + ">");
			}
			
			description.InitializeFromXml(element);
			loadedDescriptions.Add(description);
			// On a duplicate id, the indexer keeps the later element in the dictionary, while the
			// list holds both.
			loadedDescriptionsById[description.id] = description;
		}
		
		DebugUtils.AssertUniqueIds(loadedDescriptions.ToArray());
		
		descriptions = loadedDescriptions;
		descriptionsById = loadedDescriptionsById;
	}
	
	/// <summary>
	/// Returns null when no concrete description class has that name.
	/// </summary>
	public static Description CreateInstance(string className)
	{
		// The bare name is tried first, then the name under Powerups, so a global class wins over
		// a Powerups class of the same name. Only the assembly that defines Description is
		// searched.
		Type type = typeof(Description).Assembly.GetType(className) ?? typeof(Description).Assembly.GetType("Powerups." + className);
		
		// Null lets each caller choose what to do: Load throws, and DebugXmlToTypeMappings returns
		// null.
		if (type == null || type.IsAbstract || !typeof(Description).IsAssignableFrom(type))
		{
			return null;
		}
		
		return (Description)Activator.CreateInstance(type);
	}
	
	public static Description FindDescription(int id)
	{
		Description description;
		// An unknown id leaves description null, which is returned. The generic overload also
		// gives null when the type does not match.
		descriptionsById.TryGetValue(id, out description);
		
		return description;
	}
	
	public static T FindDescription<T>(int id) where T : Description
	{
		return FindDescription(id) as T;
	}
	
	public static List<T> FindDescriptions<T>() where T : Description
	{
		List<T> matchedDescriptions = new List<T>();
		
		// The results keep file order and include subclasses of T.
		foreach (Description description in descriptions)
		{
			if (description is T)
			{
				matchedDescriptions.Add((T)description);
			}
		}
		
		return matchedDescriptions;
	}
}
