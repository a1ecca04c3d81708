using UnityEngine;

/// <summary>
/// Holds the camera for the start cinematic while enabled, then hands the camera over to nextCam.
/// </summary>
public class StartCinematicCam : MonoBehaviour
{
	public CameraBehaviour nextCam;
	public float duration = 2f;
	
	private float startTime;
	
	void OnEnable()
	{
		startTime = Time.time;
	}
	
	void Update()
	{
		if (Time.time - startTime >= duration)
		{
			enabled = false;
			MainGame.instance.SetCameraBehaviour(nextCam);
		}
	}
}
