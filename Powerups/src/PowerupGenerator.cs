/*
 * Static lookups over every PowerupDescription in the DescriptionDatabase. They filter by in-game
 * or shop availability, find the first description of a given subclass, and draw the next in-game
 * powerup from a fixed mystery box's loot. The description list is fetched once and cached for all
 * later calls.
 */
using System.Collections.Generic;
using Powerups;
using UnityEngine;

public class PowerupGenerator
{
	private static List<PowerupDescription> _powerupDescriptions;
	public static List<PowerupDescription> powerupDescriptions
	{
		get
		{
			// Loaded on first access and never refreshed afterwards.
			if (_powerupDescriptions == null)
			{
				_powerupDescriptions = DescriptionDatabase.FindDescriptions<PowerupDescription>();
			}
			return _powerupDescriptions;
		}
	}
	
	public static PowerupDescription[] GetIngamePowerupDescriptions()
	{
		List<PowerupDescription> matchedDescriptions = powerupDescriptions.FindAll(delegate(PowerupDescription powerupDescription){
			return powerupDescription.availableInGame;
			}
		);
		
		return matchedDescriptions.ToArray();
	}
	
	public static PowerupDescription[] GetInShopPowerupDescriptions()
	{
		List<PowerupDescription> matchedDescriptions = powerupDescriptions.FindAll(MatchInShopPowerupDescription);
		
		return matchedDescriptions.ToArray();
	}
	
	private static bool MatchInShopPowerupDescription(PowerupDescription powerupDescription)
	{
		return powerupDescription.availableInShop;
	}
	
	public static PowerupDescription GenerateNextIngamePowerupDescription()
	{
		MysteryBoxDescription mysteryBoxDescription = DescriptionDatabase.FindDescription<MysteryBoxDescription>(90006);
		
		// Only the first reward is used. A reward that is not a LootItemReward, or whose item is
		// not a PowerupDescription, gives null.
		LootItemReward reward = mysteryBoxDescription.CreateLoots().rewards[0] as LootItemReward;
		if (reward != null)
		{
			return reward.itemDescription as PowerupDescription;
		}
		
		return null;
	}
	
	public static T GetPowerupDescription<T>() 
		where T : PowerupDescription
	{
		// Returns the first match in list order. When none matches, Find yields null and the cast
		// keeps it null.
		return powerupDescriptions.Find( delegate(PowerupDescription powerupDescription){
			return powerupDescription is T;
		}
		) as T;
	}
}
