/*
 * Animates a HUD icon in two legs. Start places it on the UI camera at the screen spot of
 * startPosition, then grows it from zero while moving it to a fixed viewport point. OnComplete1
 * waits 2 seconds, then moves the icon to endTransform while shrinking it. OnComplete2 destroys
 * it. iTween calls the completion methods by name, so renaming them breaks the chain.
 */
using UnityEngine;

public class FlyingPowerupIcon : MonoBehaviour
{
	public Vector3 startPosition;
	public Transform endTransform;
	public Camera uiCamera;
	/// <summary>
	/// Viewport coordinates: x 0.5 is the horizontal centre and y 0.85 is near the top.
	/// </summary>
	public Vector3 flyToViewportPosition = new Vector3(0.5f, 0.85f, 0f);
	
	public FlyingPowerupIcon ()
	{
	}
	
	public void Start()
	{
		transform.parent = MainGame.instance.hudPanel.transform;
	
		uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
	
		// Must run after uiCamera is found, because the conversion maps through it.
		transform.position = WorldToPointOnUiCamera(startPosition);
		
		Vector3 targetPos = uiCamera.ViewportToWorldPoint(flyToViewportPosition);
		
		iTween.ScaleFrom(gameObject, iTween.Hash("x", 0, "y", 0, "z", 0,
			"time", 1,
			"easetype", iTween.EaseType.easeOutBack));
		
		iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "time", 1,
			"oncomplete", "OnComplete1"));
	}
	
	public void OnComplete1()
	{
		Vector3 targetPos = WorldToPointOnUiCamera(endTransform.position);
				
		iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "time", 1,
			"delay", 2,
			"oncomplete", "OnComplete2"));
	
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "z", 0,
			"time", 1,
			"delay", 2));
	}
	
	public void OnComplete2()
	{
		Destroy(gameObject);
	}
	
	private Vector3 WorldToPointOnCamera(Vector3 position, Camera camera)
	{
		Vector3 viewportPos = Camera.main.WorldToViewportPoint(position);
		return camera.ViewportToWorldPoint(viewportPos);
	}
	
	private Vector3 WorldToPointOnUiCamera(Vector3 position)
	{
		// Maps through viewport space: main camera world to viewport, then viewport to UI camera
		// world.
		Vector3 viewportPos = Camera.main.WorldToViewportPoint(position);
		Vector3 transformedPos = uiCamera.ViewportToWorldPoint(viewportPos);
		// Depth is set to 0 so the icon sits in the HUD plane.
		transformedPos.z = 0f;
		return transformedPos;
	}
	
	private void Update()
	{
	}
}
