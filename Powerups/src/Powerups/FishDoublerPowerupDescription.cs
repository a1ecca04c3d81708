/*
 * Has no active component: both factory methods return null, so CreateActivePowerup returns null
 * and no Restart runs.
 */
using UnityEngine;

namespace Powerups
{
	public class FishDoublerPowerupDescription : PowerupDescription
	{
		public FishDoublerPowerupDescription ()
		{
		}
		
		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return null;
		}
		
		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return null;
		}
	}
}
