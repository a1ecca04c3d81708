/*
 * Maps this description to ExtraLifePowerup, the same component type the in-game extra life
 * description uses, so both share one component on the player.
 */
using UnityEngine;

namespace Powerups
{
	public class ExtraLifePowerupDescription : PowerupDescription
	{
		public ExtraLifePowerupDescription ()
		{
		}
		
		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.AddComponent<ExtraLifePowerup>();
		}
		
		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.GetComponent<ExtraLifePowerup>();
		}
	}
}
