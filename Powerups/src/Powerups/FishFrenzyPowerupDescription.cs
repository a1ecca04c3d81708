/*
 * Reads a pickup id from the pickupId attribute and resolves it lazily to the
 * GamePickupDescription that FishFrenzyPowerup swaps onto star pickups.
 */
using System.Xml.Linq;
using UnityEngine;

namespace Powerups
{
	public class FishFrenzyPowerupDescription : PowerupDescription
	{
		public int pickupDescriptionId;
		
		public GamePickupDescription _pickupDescription;
		
		public FishFrenzyPowerupDescription ()
		{
		}
		
		public GamePickupDescription pickupDescription
		{
			get
			{
				// Looked up on first access after XML parsing and cached. A null lookup result is
				// retried on the next access.
				if (_pickupDescription == null)
				{
					_pickupDescription = DescriptionDatabase.FindDescription<GamePickupDescription>(pickupDescriptionId);
				}
				return _pickupDescription;
			}
		}
		
		public override void InitializeFromXml (XElement element)
		{
			base.InitializeFromXml (element);
			
			// A missing attribute gives id 0.
			pickupDescriptionId = ParseIntXmlAttribute(element, "pickupId", 0);
		}
		
		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.AddComponent<FishFrenzyPowerup>();
		}
		
		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.GetComponent<FishFrenzyPowerup>();
		}
	}
}
