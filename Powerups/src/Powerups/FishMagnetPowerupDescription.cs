/*
 * Maps this description to FishMagnetPowerup. CreateActivePowerup reuses a component already on
 * the player before adding a new one.
 */
using UnityEngine;

namespace Powerups
{
	public class FishMagnetPowerupDescription : PowerupDescription
	{
		public FishMagnetPowerupDescription ()
		{
		}
		
		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.AddComponent<FishMagnetPowerup>();
		}
		
		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.GetComponent<FishMagnetPowerup>();
		}
	}
}
