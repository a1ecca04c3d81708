/*
 * MainGame.Update calls UpdatePickups each frame with the player's z. It advances a cursor to fill
 * the track up to 50 ahead, then destroys pickups more than 10 behind. Modifiers stay in their
 * list from AddPickupModifier until RemovePickupModifier.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places star pickups ahead of the player as the run goes on and removes those left behind. Each
/// registered modifier is run on every new pickup.
/// </summary>
public class FishPickupGenerator
{
	private const float PICKUP_SPACING = 5f;
	private const float PICKUP_VIEW_DISTANCE = 50f;
	private const float PICKUP_REMOVE_DISTANCE = 10f;
	private const float PICKUP_HEIGHT = 1f;
	
	private PickupGroupDescription starPickupGroupDescription;
	private List<FishMagnetPickupModifier> pickupModifiers = new List<FishMagnetPickupModifier>();
	/// <summary>
	/// This is where the next pickup goes. It only grows, so no distance is filled twice, and it
	/// starts one spacing in, so the first pickup sits at z 5.
	/// </summary>
	private float nextPickupDistance = PICKUP_SPACING;
	
	public FishPickupGenerator(PickupGroupDescription starPickupGroupDescription)
	{
		this.starPickupGroupDescription = starPickupGroupDescription;
	}
	
	public void UpdatePickups(LevelContext levelContext, float playerDistance)
	{
		// Example: at distance 0 the loop places pickups at 5, 10, … 45 and stops at 50. At
		// distance 12 it adds 50, 55 and 60, then stops at 65, which is past 62.
		while (nextPickupDistance < playerDistance + PICKUP_VIEW_DISTANCE)
		{
			starPickupGroupDescription.RefreshWeight(levelContext);
			CreatePickup(starPickupGroupDescription.GetGamePickup(), nextPickupDistance);
			nextPickupDistance += PICKUP_SPACING;
		}
		
		// The loop walks a copy of the list, so the live list can change while pickups are
		// destroyed.
		foreach (Pickup pickup in Pickup.allActivePickups.ToArray())
		{
			// Example: with the player at 30, a pickup at 19 is destroyed and one at 20 stays.
			if (pickup.transform.position.z < playerDistance - PICKUP_REMOVE_DISTANCE)
			{
				Object.Destroy(pickup.gameObject);
			}
		}
	}
	
	private void CreatePickup(GamePickupDescription pickupDescription, float pickupDistance)
	{
		GameObject pickupObject = new GameObject(pickupDescription.name);
		pickupObject.transform.position = new Vector3(0f, PICKUP_HEIGHT, pickupDistance);
		pickupObject.AddComponent<Pickup>().pickupDescription = pickupDescription;
		
		foreach (FishMagnetPickupModifier pickupModifier in pickupModifiers)
		{
			pickupModifier.ModifyPickup(pickupObject);
		}
	}
	
	public void AddPickupModifier(FishMagnetPickupModifier pickupModifier)
	{
		pickupModifiers.Add(pickupModifier);
	}
	
	public void RemovePickupModifier(FishMagnetPickupModifier pickupModifier)
	{
		pickupModifiers.Remove(pickupModifier);
	}
	
	public void SwapFishPickup(GamePickupDescription pickupDescription, GameObject pickupObject)
	{
		// The pickup is swapped in place, keeping its position and effects. An object without a
		// Pickup component throws NullReferenceException here.
		pickupObject.GetComponent<Pickup>().pickupDescription = pickupDescription;
		pickupObject.name = pickupDescription.name;
	}
}
