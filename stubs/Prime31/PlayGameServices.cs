// Stand-in for the Google Play Games plug-in's calls and its service: signed out until a sign-in
// succeeds, which it reports on the next frame; snapshots are kept in memory by name. The host may
// make the next sign-in fail.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		public static readonly Dictionary<string, byte[]> snapshots = new Dictionary<string, byte[]>();
		public static bool failNextSignIn;
		private static bool signedIn;

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void authenticate()
		{
			new GameObject("PlayGameServicesSignIn").AddComponent<SignInReporter>();
		}

		public static void signOut()
		{
			signedIn = false;
		}

		internal static void FinishSignIn()
		{
			if (failNextSignIn)
			{
				failNextSignIn = false;
				GPGManager.RaiseAuthenticationFailed("Sign-in failed");
				return;
			}
			signedIn = true;
			GPGManager.RaiseAuthenticationSucceeded(SystemInfo.deviceUniqueIdentifier);
		}

		public static void loadSnapshot(string snapshotName)
		{
			if (!signedIn)
			{
				GPGManager.RaiseLoadSnapshotFailed("Not signed in");
				return;
			}
			GPGSnapshot snapshot = new GPGSnapshot();
			byte[] data;
			snapshot.hasDataAvailable = snapshots.TryGetValue(snapshotName, out data);
			snapshot.snapshotData = data;
			GPGManager.RaiseLoadSnapshotSucceeded(snapshot);
		}

		public static void saveSnapshot(string snapshotName, bool createIfMissing, byte[] data, string description, GPGSnapshotConflictPolicy conflictPolicy)
		{
			if (!signedIn || (!createIfMissing && !snapshots.ContainsKey(snapshotName)))
			{
				GPGManager.RaiseSaveSnapshotFailed("Snapshot not saved");
				return;
			}
			snapshots[snapshotName] = (byte[])data.Clone();
			GPGManager.RaiseSaveSnapshotSucceeded();
		}
	}
}
