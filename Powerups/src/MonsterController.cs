using UnityEngine;

/// <summary>
/// The player: runs forward along the track on its surface while enabled and alive.
/// </summary>
public class MonsterController : MonoBehaviour
{
	private const int DEFAULT_PENGUIN_ID = 70000;
	
	public float speed = 10f;
	public int jumpCount = 1;
	public bool invincible;
	public bool dead;
	public float leanAngle;
	
	public BlobShadow blobShadow;
	public GameObject penguinContent;
	public GameObject rocket;
	public Animation planeAnimation;
	public PenguinDescription activePenguinDescription;
	public Transform cachedTransform;
	
	private CharacterController controller;
	
	void Awake()
	{
		cachedTransform = transform;
		controller = GetComponent<CharacterController>();
		
		SetPenguin(DescriptionDatabase.FindDescription<PenguinDescription>(DEFAULT_PENGUIN_ID));
	}
	
	void Update()
	{
		if (dead || MainGame.instance.gamePaused)
		{
			return;
		}
		
		Vector3 step = MainGame.instance.currentTrackSection.GetForwardVectorAtPoint(cachedTransform.position, speed * Time.deltaTime);
		step.y = MainGame.instance.GetCurrentTrackCameraHeightAtPosition(cachedTransform.position) - cachedTransform.position.y;
		controller.Move(step);
	}
	
	public bool IsDead()
	{
		return dead;
	}
	
	public void SetPenguin(PenguinDescription penguinDescription)
	{
		activePenguinDescription = penguinDescription;
	}
	
	public void PlayAnimation(string animationName)
	{
		penguinContent.GetComponent<Animation>().Play(animationName);
	}
	
	/// <summary>
	/// Puts the player and everything under it on the layer.
	/// </summary>
	public void SetLayer(int layer)
	{
		SetLayer(transform, layer);
	}
	
	private void SetLayer(Transform part, int layer)
	{
		part.gameObject.layer = layer;
		for (int i = 0; i < part.childCount; i++)
		{
			SetLayer(part.GetChild(i), layer);
		}
	}
	
	public void SetLeanAngle(float angle)
	{
		leanAngle = angle;
	}
	
	/// <summary>
	/// The track is straight, so the player's heading does not turn along it.
	/// </summary>
	public Vector3 GetEularAngleDeltaPerPathLengthUnit()
	{
		return Vector3.zero;
	}
}
