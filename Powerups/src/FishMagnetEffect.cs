using UnityEngine;

/// <summary>
/// The magnet effect under a pickup: pulls the pickup towards the player.
/// </summary>
public class FishMagnetEffect : MonoBehaviour
{
	public float pullSpeed = 2f;
	
	void Update()
	{
		Transform pickupTransform = transform.parent;
		pickupTransform.position = Vector3.Lerp(pickupTransform.position, MainGame.instance.playerController.cachedTransform.position, pullSpeed * Time.deltaTime);
	}
}
