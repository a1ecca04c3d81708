/*
 * Maps this description to DoubleJumpPowerup. CreateActivePowerup reuses a component found by
 * GetActivePowerupComponent, or else adds one.
 */
using UnityEngine;

namespace Powerups
{
	public class DoubleJumpPowerupDescription : PowerupDescription
	{
		public DoubleJumpPowerupDescription ()
		{
		}
		
		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.AddComponent<DoubleJumpPowerup>();
		}
		
		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.GetComponent<DoubleJumpPowerup>();
		}
	}
}
