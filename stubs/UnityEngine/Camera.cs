// Stand-in for the engine's UnityEngine.Camera: an orthographic view along +Z. Camera.main is the
// enabled camera tagged MainCamera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public float orthographicSize = 5f;
		public float aspect = 16f / 9f;

		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in Engine.sceneObjects)
				{
					Camera camera = gameObject.GetComponent<Camera>();
					if (camera != null && camera.enabled && gameObject.tag == "MainCamera" && gameObject.activeInHierarchy)
					{
						return camera;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Ignores the camera's rotation and treats it as orthographic, unlike Unity, which uses
		/// its full transform and projection.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 origin = transform.position;
			return new Vector3(origin.x + (position.x - 0.5f) * 2f * orthographicSize * aspect,
				origin.y + (position.y - 0.5f) * 2f * orthographicSize, origin.z + position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 origin = transform.position;
			return new Vector3((position.x - origin.x) / (2f * orthographicSize * aspect) + 0.5f,
				(position.y - origin.y) / (2f * orthographicSize) + 0.5f, position.z - origin.z);
		}
	}
}
