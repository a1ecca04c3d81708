/*
 * Base data for a powerup item. XML supplies the duration, icon prefab, text and in-game flag, and
 * each subclass names its ActivePowerup component type. CreateActivePowerup finds or adds that
 * component on the player, enables it, sets its description and player, then calls Restart. That
 * order matters because Restart reads both. Shop availability depends on whether a
 * ShopComponentDescription is attached.
 */
using System.Xml.Linq;
using UnityEngine;

namespace Powerups
{
	public abstract class PowerupDescription : ItemDescription
	{
		public float duration;
		public string iconPrefab;
		public string descriptionText;
		public bool availableInGame = false;
		
		public PowerupDescription ()
		{
			// Every powerup item is stackable up to a count of 99.
			StackableDescription stackable = AddItemComponentDescription<StackableDescription>(1);
			stackable.maxCount = 99;
		}
		
		public override void InitializeFromXml (XElement element)
		{
			base.InitializeFromXml (element);
			duration = ParseFloatXmlAttribute(element, "duration", 0);
			iconPrefab = ParseStringXmlAttribute(element, "iconPrefab", null);
			descriptionText = ParseStringXmlAttribute(element, "description", null);
			availableInGame = ParseBoolXmlAttribute(element, "availableInGame", false);
		}
		
		public override GameObject CreateIcon (Transform attachToParent)
		{
			if (iconPrefab != null)
			{
				// Returns null when no icon prefab was given in XML.
				return GameObjectDatabase.instance.InstantiateGameObject(iconPrefab, attachToParent);
			}
			
			return null;
		}
		
		public abstract ActivePowerup AddActivePowerupComponent(GameObject gameObject);
		public abstract ActivePowerup GetActivePowerupComponent(GameObject gameObject);
		
		public ActivePowerup CreateActivePowerup(MonsterController playerController)
		{
			ActivePowerup activePowerup = GetActivePowerupComponent(playerController.gameObject);
			if (activePowerup == null)
			{
				activePowerup = AddActivePowerupComponent(playerController.gameObject);
			}
			
			// Null for descriptions whose factory methods return no component, such as the fish
			// doubler.
			if (activePowerup != null)
			{
				activePowerup.enabled = true;
				activePowerup.powerupDescription = this;
				activePowerup.playerController = playerController;
				activePowerup.Restart();
			}
			
			return activePowerup;
		}
		
		public virtual bool TryToApplyPowerup(MonsterController playerController)
		{
			// The base version applies nothing and returns false; RocketPowerupDescription
			// overrides it.
			return false;
		}
		
		public virtual bool IsPermanent()
		{
			// A zero duration counts as permanent, and ActivePowerup then never leaves Normal by
			// time.
			return duration == 0;
		}
		
		public ShopComponentDescription GetShopComponent()
		{
			return GetItemComponentDescription<ShopComponentDescription>();
		}
		
		public bool availableInShop
		{
			get
			{
				return GetShopComponent () != null;
			}
		}
	}
}
