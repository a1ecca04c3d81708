using UnityEngine;

/// <summary>
/// A section laid on the track from startDistance on. Sections run straight along +Z.
/// </summary>
public class TrackSection
{
	public TrackSectionDescription trackSectionDescription;
	public float startDistance;
	
	public TrackSection(TrackSectionDescription trackSectionDescription, float startDistance)
	{
		this.trackSectionDescription = trackSectionDescription;
		this.startDistance = startDistance;
	}
	
	/// <summary>
	/// The step that goes the given distance along the track from the point.
	/// </summary>
	public Vector3 GetForwardVectorAtPoint(Vector3 point, float distance)
	{
		return Vector3.forward * distance;
	}
}
