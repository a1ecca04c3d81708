using UnityEngine;

/// <summary>
/// Gives each new pickup the magnet effect of its magnet power-up.
/// </summary>
public class FishMagnetPickupModifier
{
	private FishMagnetPowerup fishMagnetPowerup;
	
	public FishMagnetPickupModifier(FishMagnetPowerup fishMagnetPowerup)
	{
		this.fishMagnetPowerup = fishMagnetPowerup;
	}
	
	public void ModifyPickup(GameObject pickupObject)
	{
		fishMagnetPowerup.SetFishMagnetEffect(pickupObject, true);
	}
}
