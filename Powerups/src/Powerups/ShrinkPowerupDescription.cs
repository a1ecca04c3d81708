using UnityEngine;

namespace Powerups
{
	/// <summary>
	/// Creates or finds the shrink component on the player object.
	/// </summary>
	public class ShrinkPowerupDescription : PowerupDescription
	{
		public ShrinkPowerupDescription ()
		{
		}
		
		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.AddComponent<ShrinkPowerup>();
		}
		
		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.GetComponent<ShrinkPowerup>();
		}
	}
}
