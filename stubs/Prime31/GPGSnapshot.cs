// Stand-in for the Google Play Games plug-in's loaded snapshot.
namespace Prime31
{
	public class GPGSnapshot
	{
		public bool hasDataAvailable;
		public byte[] snapshotData;
	}
}
