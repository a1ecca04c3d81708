/*
 * Turns the player into a large, invincible penguin. Restart saves the current scale, shadow and
 * penguin, swaps in a fixed penguin, turns the penguin material black and optionally loops a
 * sound. UpdateStarting holds the Starting state for scaleUpDuration. StartEnding tweens back to
 * the saved scale when scale is not 1, and UpdateEnding fades the material toward white. Finish
 * restores everything. OnImpactDestroy pays an upgraded coin count when it is above zero.
 */
using System;
using UnityEngine;

public class GiantPowerup : ActivePowerup
{
	public GiantPowerup ()
	{
	}
	
	public AudioClip loopAudioClip;
	
	float scaleUpDuration = 1.5f;
	/// <summary>
	/// With the default of 1.0, both the scale-up and scale-down tweens are skipped.
	/// </summary>
	float scale = 1.0f;
	
	/// <summary>
	/// Shadow scale used while active; the previous value is kept in defaultShadowScale.
	/// </summary>
	float shadowScale = 3.5f;
	
	AudioSource audioSource;
	
	Material penguinMaterial;
	
	float defaultShadowScale;
	
	Vector3 defaultScale;
	
	/// <summary>
	/// Null means nothing is saved yet; RestorePenguin sets it back to null after restoring.
	/// </summary>
	PenguinDescription defaultPenguinDescription = null;
	
	Shader defaultShader;
	
	float defaultChaseCamHeight;
	
	float defaultChaseCamDistance;
	MonsterChaseCamera chaseCam;
	
	PenguinDescription targetPenguinDescription;
	
	public override void Restart()
	{
		base.Restart();
		
		MainGame.instance.ExitFreezeMode(true);
		
		// Scale, shadow and penguin are saved before being changed so RestorePenguin can put them
		// back; a restart while running keeps the ones saved first.
		if (defaultPenguinDescription == null)
		{
			defaultShadowScale = playerController.blobShadow.scale;
			defaultScale = playerController.transform.localScale;
			defaultPenguinDescription = playerController.activePenguinDescription;
		}
		
		targetPenguinDescription = DescriptionDatabase.FindDescription<PenguinDescription>(70100);
		
		playerController.blobShadow.scale = shadowScale;
		playerController.invincible = true;
		
		playerController.SetPenguin(targetPenguinDescription);
				
		if (scale != 1.0f)
		{
			// The tween target is 2.5 times the current scale, so a scale of 1 grows to 2.5 over
			// 1.5 seconds.
			Vector3 v = playerController.transform.localScale * 2.5f;
			iTween.ScaleTo(playerController.gameObject, iTween.Hash("x", v.x, "y", v.y, "z", v.z, "time", scaleUpDuration, "easetype", iTween.EaseType.easeOutElastic));
		}
		
		// The shared material is changed, so every renderer using it turns black; Finish and
		// OnDestroy set it back to white.
		penguinMaterial = playerController.penguinContent.GetComponentInChildren<Renderer>().sharedMaterial;
		penguinMaterial.color = Color.black;
		
		chaseCam = Camera.main.GetComponent<MonsterChaseCamera>();
		// Read here so RestorePenguin can write them back.
		defaultChaseCamHeight = chaseCam.height;
		defaultChaseCamDistance = chaseCam.distance;
		
		if (loopAudioClip != null)
		{
			// Any earlier source is removed before a new one is added, so a restart leaves only
			// one looping source.
			DestroyAudioSource();
			audioSource = gameObject.AddComponent<AudioSource>();
			audioSource.loop = true;
			Utils.AudioUtils.PlayAudio(audioSource, loopAudioClip, AudioChannelType.Character);
		}
		
		playerController.PlayAnimation("spin");
	}
	
	override protected float GetDuration ()
	{
		return MainGame.instance.GetUpgradedValue<InvincibilityStatUpgradeDescription>(base.GetDuration());
	}
	
	override protected void UpdateStarting()
	{
		float timeElapsed = Time.time - startTime;
		
		// Normal starts only once the scale-up time has passed, so the end checks wait at least
		// scaleUpDuration.
		if (timeElapsed >= scaleUpDuration)
		{
			state = State.Normal;
		}
	}
	
	public override void StartEnding ()
	{
		base.StartEnding ();
		
		if (scale != 1.0f)
		{
			iTween.ScaleTo(playerController.gameObject, iTween.Hash("x", defaultScale.x, "y", defaultScale.y, "z", defaultScale.z, "time", endingDuration, "easetype", iTween.EaseType.linear));
		}
	}
	
	override protected void UpdateEnding()
	{
		// t grows from 0 toward 1/8 across the ending. With endingDuration 1 and 0.5 seconds left,
		// t is 0.0625. Each frame lerps from the current colour, so the steps compound.
		float t = (endingDuration - GetTimeLeft())/endingDuration/8;
		
		penguinMaterial.color = Color.Lerp(penguinMaterial.color, Color.white, t);
	}
	
	private void RestorePenguin()
	{
		chaseCam.height = defaultChaseCamHeight;
		chaseCam.distance = defaultChaseCamDistance;
	
		playerController.blobShadow.scale = defaultShadowScale;
		
		if (defaultPenguinDescription != null)
		{
			playerController.SetPenguin(defaultPenguinDescription);
			defaultPenguinDescription = null;
		}
	}
	
	private void DestroyAudioSource()
	{
		if (audioSource != null)
		{
			audioSource.Stop();
			UnityEngine.Object.Destroy(audioSource);
		}
	}
	
	override public void Finish()
	{
		base.Finish();
		
		DestroyAudioSource();
		
		RestorePenguin();

		// Set directly to white, since the lerp in UpdateEnding need not have reached it.
		penguinMaterial.color = Color.white;

		playerController.invincible = false;
		
		// Running tweens are stopped before the scale is set, so no tween overwrites the restored
		// scale.
		iTween.Stop(playerController.gameObject);
		
		playerController.transform.localScale = defaultScale;
	}
	
	private void OnImpactDestroy()
	{
		// Starts from 0, so only upgrades can make it positive; the result is floored.
		int hitCoins = Mathf.FloorToInt(MainGame.instance.GetUpgradedValue<HitObstacleStatUpgradeDescription>(0));
		if (hitCoins > 0)
		{
			MainGame.instance.RewardCoinsWithFlycons(hitCoins);
		}
	}
	
	private void OnDestroy()
	{
		// Keeps a destroyed component from leaving the shared material black.
		if (penguinMaterial != null)
		{
			penguinMaterial.color = Color.white;
		}
	}
}
