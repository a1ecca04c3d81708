// Stand-in for the Google Play Games plug-in's rule for two saves of one snapshot; the stand-in
// keeps the last.
namespace Prime31
{
	public enum GPGSnapshotConflictPolicy
	{
		MOST_RECENTLY_MODIFIED
	}
}
