using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Texts by key in the current language, from the Localization file in Resources. A key with no
	/// text comes back as it is; "{key}" in a text is replaced by what SetReplacementText set for it.
	/// </summary>
	public static class LocalizationUtils
	{
		private const string LOCALIZATION_FILE = "Localization";
		
		private static Dictionary<string, Dictionary<string, string>> languages;
		private static Dictionary<string, string> replacements = new Dictionary<string, string>();
		private static string currentLanguage = "en";
		
		public static void SetCurrentLanguage(string language)
		{
			currentLanguage = language;
		}
		
		public static void SetReplacementText(string key, string text)
		{
			replacements[key] = text;
		}
		
		public static string Get(string key)
		{
			if (languages == null)
			{
				LoadLanguages();
			}
			
			Dictionary<string, string> texts;
			string text;
			if (!languages.TryGetValue(currentLanguage, out texts) || !texts.TryGetValue(key, out text))
			{
				text = key;
			}
			
			foreach (KeyValuePair<string, string> replacement in replacements)
			{
				text = text.Replace("{" + replacement.Key + "}", replacement.Value);
			}
			
			return text;
		}
		
		private static void LoadLanguages()
		{
			languages = new Dictionary<string, Dictionary<string, string>>();
			
			TextAsset localizationFile = (TextAsset)Resources.Load(LOCALIZATION_FILE);
			foreach (XElement languageElement in XDocument.Parse(localizationFile.text).Root.Elements("Language"))
			{
				Dictionary<string, string> texts = new Dictionary<string, string>();
				foreach (XElement textElement in languageElement.Elements("Text"))
				{
					texts[textElement.Attribute("key").Value] = textElement.Value;
				}
				languages[languageElement.Attribute("name").Value] = texts;
			}
		}
	}
}
