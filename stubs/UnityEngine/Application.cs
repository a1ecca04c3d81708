// Stand-in for the engine's UnityEngine.Application: the platform, and the folder for saved files,
// which the host may set.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		private static string dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}
	}
}
