/*
 * Grants a one-off coin reward: in the Normal state it pays the upgraded fish count and finishes
 * at once.
 */
using UnityEngine;

public class FishCratePowerup : ActivePowerup
{
	public FishCratePowerup ()
	{
	}
	
	public Powerups.FishCratePowerupDescription fishCratePowerupDescription
	{
		get
		{
			return powerupDescription as Powerups.FishCratePowerupDescription;
		}
	}
	
	private int GetFishCount()
	{
		float f = fishCratePowerupDescription.defaultFishCount;
		// The upgraded value is floored, so 7.9 becomes 7 coins.
		return Mathf.FloorToInt(MainGame.instance.GetUpgradedValue<CrateCoinsStatUpgradeDescription>(f));
	}
	
	protected override void UpdateNormal()
	{
		// Payment waits while a start animation is still assigned.
		if (powerupStartAnimation == null)
		{
			MainGame.instance.RewardCoinsWithFlycons(GetFishCount());
			Finish();
		}
	}
}
