/*
 * While active, shows the vacuum part, adds a magnet effect to each active pickup, registers a
 * pickup modifier with the fish pickup generator and loops an optional sound. Finish undoes each
 * of these. The modifier is built with a reference to this component. The duration is scaled by a
 * magnet upgrade value.
 */
using System;
using UnityEngine;

public class FishMagnetPowerup : ActivePowerup
{
	public FishMagnetPowerup ()
	{
	}
	
	public AudioClip loopAudioClip;
	
	/// <summary>
	/// Added on the first Restart that has a clip, and destroyed in Finish.
	/// </summary>
	private AudioSource audioSource;
	private FishMagnetPickupModifier pickupModifier;
	
	override public void Restart()
	{
		base.Restart();
		
		// Add magnet arms
		PenguinParts.ShowPart(playerController.gameObject, PenguinParts.VACUUM);
		
		SetFishMagnetEffectOnAllFishPickups(true);
		
		// A new modifier replaces the one from an earlier Restart; Finish removes it.
		MainGame.instance.fishPickupGenerator.RemovePickupModifier(pickupModifier);
		pickupModifier = new FishMagnetPickupModifier(this);
		MainGame.instance.fishPickupGenerator.AddPickupModifier(pickupModifier);
		
		if (loopAudioClip != null)
		{
			// A restart while running plays the clip again on the same AudioSource.
			if (audioSource == null)
			{
				audioSource = gameObject.AddComponent<AudioSource>();
			}
			audioSource.loop = true;
			Utils.AudioUtils.PlayAudio(audioSource, loopAudioClip, AudioChannelType.Character);
		}
	}
	
	protected override float GetDuration ()
	{
		return MainGame.instance.GetUpgradedValue<MagnetStatUpgradeDescription>(base.GetDuration());
	}
	
	override public void Finish()
	{
		base.Finish();
		
		PenguinParts.HidePart(playerController.gameObject, PenguinParts.VACUUM);
		
		SetFishMagnetEffectOnAllFishPickups(false);
		
		MainGame.instance.fishPickupGenerator.RemovePickupModifier(pickupModifier);
		
		if (audioSource != null)
		{
			audioSource.Stop();
			// Only the component is destroyed; the field keeps the reference. Unity's null check
			// treats a destroyed object as null, so the next Restart adds a fresh source.
			UnityEngine.Object.Destroy(audioSource);
		}
	}
	
	private void SetFishMagnetEffectOnAllFishPickups(bool enable)
	{
		foreach (Pickup pickup in Pickup.allActivePickups)
		{
			SetFishMagnetEffect(pickup.gameObject, enable);
		}
	}
	
	public void SetFishMagnetEffect(GameObject fishPickup, bool enable)
	{
		// Searches children too, so an effect already attached under the pickup prevents a second
		// one.
		FishMagnetEffect fishMagnetEffect = fishPickup.GetComponentInChildren<FishMagnetEffect>();
		
		if (enable)
		{
			if (fishMagnetEffect == null)
			{
				// Instantiated as a child of the pickup, so it goes away when the pickup is
				// destroyed.
				GameObjectDatabase.instance.InstantiateGameObject("PickupPrefabs/fish_magnet", fishPickup.transform);
			}
		}
		else
		{
			if (fishMagnetEffect != null)
			{
				UnityEngine.Object.Destroy(fishMagnetEffect.gameObject);
			}
		}
	}
}
