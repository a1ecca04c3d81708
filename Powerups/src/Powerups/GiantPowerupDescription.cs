/*
 * Maps this description to GiantPowerup. An existing component on the player is reused and
 * restarted rather than added again.
 */
using UnityEngine;

namespace Powerups
{
	public class GiantPowerupDescription : PowerupDescription
	{
		public GiantPowerupDescription ()
		{
		}
		
		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.AddComponent<GiantPowerup>();
		}
		
		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.GetComponent<GiantPowerup>();
		}
	}
}
