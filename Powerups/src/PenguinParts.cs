/*
 * Shows or hides a named part anywhere under the given object; FindPart searches depth first and
 * takes the first match in child order.
 */
using UnityEngine;

/// <summary>
/// Shows and hides the named extra parts under the player.
/// </summary>
public static class PenguinParts
{
	public const string VACUUM = "vacuum";
	public const string LADYBUG = "ladybug";
	
	public static void ShowPart(GameObject penguin, string partName)
	{
		FindPart(penguin.transform, partName).gameObject.SetActive(true);
	}
	
	public static void HidePart(GameObject penguin, string partName)
	{
		FindPart(penguin.transform, partName).gameObject.SetActive(false);
	}
	
	private static Transform FindPart(Transform parent, string partName)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			// A child named partName wins before its own subtree is searched; null means nothing
			// below matched.
			Transform part = parent.GetChild(i).name == partName ? parent.GetChild(i) : FindPart(parent.GetChild(i), partName);
			if (part != null)
			{
				return part;
			}
		}
		
		return null;
	}
}
