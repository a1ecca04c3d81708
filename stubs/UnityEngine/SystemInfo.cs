// Stand-in for the engine's UnityEngine.SystemInfo: this machine's description; the host may set
// the device identifier.
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get; set; } = Environment.MachineName;

		public static string deviceModel
		{
			get { return Environment.MachineName; }
		}

		public static string operatingSystem
		{
			get { return Environment.OSVersion.ToString(); }
		}
	}
}
