// Stand-in for NGUI's NGUITools: finds the camera that draws a layer.
using UnityEngine;

public static class NGUITools
{
	public static Camera FindCameraForLayer(int layer)
	{
		foreach (GameObject gameObject in Engine.sceneObjects)
		{
			Camera camera = gameObject.GetComponent<Camera>();
			if (camera != null && camera.enabled && gameObject.activeInHierarchy && (camera.cullingMask & (1 << layer)) != 0)
			{
				return camera;
			}
		}
		return null;
	}
}
