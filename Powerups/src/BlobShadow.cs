using UnityEngine;

/// <summary>
/// The round shadow under the player, spread to its scale.
/// </summary>
public class BlobShadow : MonoBehaviour
{
	public float scale = 1f;
	
	void LateUpdate()
	{
		transform.localScale = new Vector3(scale, 1f, scale);
	}
}
