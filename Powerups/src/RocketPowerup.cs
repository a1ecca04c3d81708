/*
 * Flies the player along the track for a set distance. Restart disables the player controller,
 * switches the camera and collision layer and shows the rocket; Move then steers the
 * CharacterController forward each frame toward a target height. Ending starts 30 units before the
 * fly distance is covered and lowers the target height. Finish runs once a section tagged landing
 * is reached and restores the controller, layer, camera and animations. RocketPowerupDescription
 * adds to the public flyDistance to extend an active flight.
 */
using System;
using UnityEngine;
using Powerups;

public class RocketPowerup : ActivePowerup
{
	public RocketPowerup ()
	{
	}
	
	public const string ROCKET_ANIMATION_IDLE = "RocketAnimationIdle";
	public const string ANIMATION_NONE = "PlaneAnimationNone";
	
	public GameObject rocketParticlePrefab;
	
	private CharacterController controller;
	private GameObject effect;
	
	float startDistance;
	public float flyDistance;
	
	float speed;
	
	private float leanAngle;
	public float maxTargetHeight = 4f;
	public float maxSpeed = 40f;
	
	override public void Awake()
	{
		base.Awake();
		
		// Cached once; Move drives the player through it.
		controller = GetComponent<CharacterController>();
	}
	
	public Powerups.RocketPowerupDescription rocketPowerupDescription
	{
		get
		{
			return powerupDescription as Powerups.RocketPowerupDescription;
		}
	}
	
	public override void Restart()
	{
		base.Restart();
		
		// Reset lean
		leanAngle = 0;
		
		// Set the speed constant
		speed = maxSpeed;
		
		startDistance = MainGame.instance.distance;
		flyDistance = GetFlyDistance();
		
		StartCinematicCam cam = Camera.main.GetComponent<StartCinematicCam>();
		// When no camera behaviour is set yet, or the start cinematic is running, the rocket
		// camera is queued as the cinematic's next camera instead of replacing it.
		if (MainGame.instance.cameraBehaviour == null || cam.enabled)
		{
			// use the start cinematic
			cam.nextCam = Camera.main.GetComponent<RocketCamera>();
		}
		else
		{
			// cinematic disabled
			MainGame.instance.SetCameraBehaviour<RocketCamera>();
		}
		
		// Finish enables the player controller again.
		playerController.enabled = false;
		
		playerController.SetLayer(MainGame.instance.noCollisionLayer);
		
		playerController.PlayAnimation("rocket");
		
		playerController.rocket.SetActive(true);
		playerController.planeAnimation.Play(ROCKET_ANIMATION_IDLE);
		
		if (rocketParticlePrefab != null)
		{
			effect = Utils.GameObjectUtils.InstantiateGameObject(rocketParticlePrefab, transform);
		}
	}
	
	
	override public void Finish()
	{
		base.Finish();
		
		MainGame.instance.SetCameraBehaviour<MonsterChaseCamera>();
		
		playerController.enabled = true;
		
		playerController.SetLayer(MainGame.instance.playerLayer);
		
		playerController.rocket.SetActive(false);
		
		playerController.planeAnimation.Play(ANIMATION_NONE);
		playerController.SetLeanAngle(0);
		
		if (effect != null)
		{
			UnityEngine.Object.Destroy(effect);
		}
	}
	
	private float GetFlyDistance()
	{
		return MainGame.instance.GetUpgradedValue<RocketStatUpgradeDescription>(rocketPowerupDescription.defaultDistance);
	}
	
	
	override protected void UpdateNormal()
	{
		// Target is 4 units above the track camera height at the player; a height of 10 gives 14.
		float targetHeight = maxTargetHeight + 
			MainGame.instance.GetCurrentTrackCameraHeightAtPosition(playerController.cachedTransform.position);
		
		Move(targetHeight);
	}
	
	private void Move(float targetHeight)
	{
		// Distance for this frame; 40 × 0.02 seconds gives 0.8 units.
		float frameSpeed = speed * Time.deltaTime;
		Vector3 forwardVector = MainGame.instance.currentTrackSection.
			GetForwardVectorAtPoint(transform.position,
			frameSpeed).normalized;
			
		// Lerp the height of the player,
		float curr = playerController.cachedTransform.position.y;		
		// Lerping by deltaTime closes a fraction of the gap each frame: current 10, target 14 and
		// deltaTime 0.02 give 10.08.
		float target = Mathf.Lerp(curr, targetHeight, Time.deltaTime);
		
		Vector3 d = forwardVector * frameSpeed + new Vector3(0, target - curr, 0);
		controller.Move(d);
		
		// control where the player will look
		transform.forward = Vector3.Lerp(transform.forward, d, 4 * Time.deltaTime);
				
		// Lean follows the path's turn rate scaled by 20, negated, and eased in at 4 × deltaTime.
		float eulerAngleDelta = 20 * 
			playerController.GetEularAngleDeltaPerPathLengthUnit().y;
		
		leanAngle = Mathf.Lerp(leanAngle, -eulerAngleDelta, 4 * Time.deltaTime);
		playerController.SetLeanAngle(leanAngle);
	}
	
	override protected bool IsTimeToStartEnding ()
	{
		// Ending starts with 30 units left, so a flyDistance of 300 starts it after 270 travelled.
		return flyDistance - GetDistanceTravelled () <= 30;
	}
	
	override protected bool IsTimeToEnd ()
	{
		// Ending lasts until a landing section is reached, not for endingDuration.
		return MainGame.instance.currentTrackSection.trackSectionDescription.HasTag("landing");
	}
	
	public override void StartEnding ()
	{
		base.StartEnding ();
		
		if (effect != null)
		{
			// The particle effect is removed as the descent begins; Finish destroys it only if it
			// is still present.
			UnityEngine.Object.Destroy(effect);
		}
	}
	
	override protected void UpdateEnding()
	{
		// The descent aims 1 unit above the track camera height.
		float targetHeight = 1 + 
			MainGame.instance.GetCurrentTrackCameraHeightAtPosition(playerController.cachedTransform.position);
		
		Move(targetHeight);
	}
	
	private float GetDistanceTravelled()
	{
		return MainGame.instance.distance -	startDistance;
	}
	
	public float GetEndDistance()
	{
		return startDistance + flyDistance;
	}
}
