/*
 * Uses the ExtraLifePowerup component, as ExtraLifePowerupDescription does, so a component added
 * by either is found, reused and restarted by the other.
 */
using UnityEngine;

namespace Powerups
{
	public class IngameExtraLifePowerupDescription : PowerupDescription
	{
		public IngameExtraLifePowerupDescription ()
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
