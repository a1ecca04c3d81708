// Stand-in for the engine's UnityEngine.Resources: loads from the Resources folder beside the
// program. "name.prefab" is a prefab: a blank GameObject with the components its lines name; any
// other "name.*" file is a TextAsset.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0)
			{
				return null;
			}
			if (Path.GetExtension(files[0]) != ".prefab")
			{
				TextAsset textAsset = new TextAsset();
				textAsset.name = path;
				textAsset.text = File.ReadAllText(files[0]);
				return textAsset;
			}
			GameObject prefab = new GameObject(Path.GetFileName(path), true);
			foreach (string line in File.ReadAllLines(files[0]))
			{
				if (line.Trim().Length > 0)
				{
					prefab.AddComponent(FindType(line.Trim()));
				}
			}
			return prefab;
		}

		public static void UnloadUnusedAssets()
		{
		}

		private static Type FindType(string typeName)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(typeName);
				if (type != null)
				{
					return type;
				}
			}
			throw new TypeLoadException("No component type " + typeName);
		}
	}
}
