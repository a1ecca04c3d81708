/*
 * On Restart, swaps every active star pickup for the description's pickup. On Finish, swaps them
 * back to a pickup drawn from a fixed pickup group. The duration is the base duration scaled by an
 * upgrade value.
 */
using UnityEngine;

public class FishFrenzyPowerup : ActivePowerup
{
	public FishFrenzyPowerup ()
	{
	}
		
	public override void Restart()
	{
		base.Restart();
		
		ReplaceFishPickup(fishFrenzyPowerupDescription.pickupDescription);
	}
	
	public Powerups.FishFrenzyPowerupDescription fishFrenzyPowerupDescription
	{
		get
		{
			return powerupDescription as Powerups.FishFrenzyPowerupDescription;
		}
	}
	
	protected override float GetDuration ()
	{
		return MainGame.instance.GetUpgradedValue<BonusStarStatUpgradeDescription>(base.GetDuration());
	}
	
	public override void Finish ()
	{
		base.Finish ();
		
		ReplaceFishPickupWithDefault();
	}
	
	private void ReplaceFishPickup(GamePickupDescription pickupDescription)
	{
		// Iterates a copy, so the loop does not depend on allActivePickups staying unchanged while
		// pickups are swapped.
		Pickup[] pickups = Pickup.allActivePickups.ToArray();
		
		foreach (Pickup pickup in pickups)
		{
			if (pickup.pickupDescription is StarPickupDescription)
			{
				MainGame.instance.fishPickupGenerator.SwapFishPickup(pickupDescription, pickup.gameObject);
			}
		}
	}
	
	private void ReplaceFishPickupWithDefault()
	{
		const int defaultFishId = 190100;
		
		PickupGroupDescription originalStarsGroupDescription = DescriptionDatabase.FindDescription<PickupGroupDescription>(defaultFishId);
		// Weights are refreshed against the current level context before a pickup is drawn from
		// the group.
		originalStarsGroupDescription.RefreshWeight(MainGame.instance.levelContext);
		
		Pickup[] pickups = Pickup.allActivePickups.ToArray();
		foreach (Pickup pickup in pickups)
		{
			// Only pickups whose description is a StarPickupDescription are swapped; all others
			// are left as they are.
			if (pickup.pickupDescription is StarPickupDescription)
			{
				MainGame.instance.fishPickupGenerator.SwapFishPickup(originalStarsGroupDescription.GetGamePickup(), pickup.gameObject);
			}
		}
	}
}
