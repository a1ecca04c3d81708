/*
 * Maps this description to RemoveInkPowerup. CreateActivePowerup looks for that component on the
 * player first and adds one only when none exists.
 */
using UnityEngine;

namespace Powerups
{
	public class RemoveInkPowerupDescription : PowerupDescription
	{
		public RemoveInkPowerupDescription ()
		{
		}
		
		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.AddComponent<RemoveInkPowerup>();
		}
		
		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.GetComponent<RemoveInkPowerup>();
		}
	}
}
