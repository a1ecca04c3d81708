using UnityEngine;

/// <summary>
/// Base of the main camera's behaviours; the enabled one follows the player from height above and
/// distance behind.
/// </summary>
public abstract class CameraBehaviour : MonoBehaviour
{
	public float height;
	public float distance;
	
	void LateUpdate()
	{
		Vector3 playerPosition = MainGame.instance.playerController.cachedTransform.position;
		transform.position = playerPosition + new Vector3(0f, height, -distance);
	}
}
