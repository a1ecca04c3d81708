using UnityEngine;

namespace Utils
{
	/// <summary>
	/// Helpers for building and tearing down GameObject trees.
	/// </summary>
	public static class GameObjectUtils
	{
		/// <summary>
		/// resetTransform puts the child on its parent's position with no scale or rotation of its own.
		/// </summary>
		public static void AttachGameObjectToParent(Transform child, Transform parent, bool resetTransform)
		{
			child.SetParent(parent, true);
			
			if (resetTransform)
			{
				child.localPosition = Vector3.zero;
				child.localScale = Vector3.one;
				child.rotation = Quaternion.identity;
			}
		}
		
		public static GameObject InstantiateGameObject(GameObject prefab, Transform parent)
		{
			GameObject instance = (GameObject)Object.Instantiate(prefab);
			AttachGameObjectToParent(instance.transform, parent, true);
			
			return instance;
		}
		
		public static void DestroyAllChildrenImmediate(Transform parent)
		{
			for (int i = parent.childCount - 1; i >= 0; i--)
			{
				Object.DestroyImmediate(parent.GetChild(i).gameObject);
			}
		}
	}
}
