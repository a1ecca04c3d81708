// Stand-in for the Google Play Games plug-in's event hub: the outcome of each call.
using System;

namespace Prime31
{
	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<GPGSnapshot> loadSnapshotSucceededEvent;
		public static event Action<string> loadSnapshotFailedEvent;
		public static event Action saveSnapshotSucceededEvent;
		public static event Action<string> saveSnapshotFailedEvent;

		internal static void RaiseAuthenticationSucceeded(string playerId)
		{
			if (authenticationSucceededEvent != null)
			{
				authenticationSucceededEvent(playerId);
			}
		}

		internal static void RaiseAuthenticationFailed(string error)
		{
			if (authenticationFailedEvent != null)
			{
				authenticationFailedEvent(error);
			}
		}

		internal static void RaiseLoadSnapshotSucceeded(GPGSnapshot snapshot)
		{
			if (loadSnapshotSucceededEvent != null)
			{
				loadSnapshotSucceededEvent(snapshot);
			}
		}

		internal static void RaiseLoadSnapshotFailed(string error)
		{
			if (loadSnapshotFailedEvent != null)
			{
				loadSnapshotFailedEvent(error);
			}
		}

		internal static void RaiseSaveSnapshotSucceeded()
		{
			if (saveSnapshotSucceededEvent != null)
			{
				saveSnapshotSucceededEvent();
			}
		}

		internal static void RaiseSaveSnapshotFailed(string error)
		{
			if (saveSnapshotFailedEvent != null)
			{
				saveSnapshotFailedEvent(error);
			}
		}
	}
}
