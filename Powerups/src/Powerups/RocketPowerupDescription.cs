/*
 * Configures the rocket. It reads a base fly distance and a part name from XML, is never
 * permanent, and maps to RocketPowerup. TryToApplyPowerup extends a rocket that is still enabled
 * instead of starting another.
 */
using System.Xml.Linq;
using UnityEngine;

namespace Powerups
{
	public class RocketPowerupDescription : PowerupDescription
	{
		public float defaultDistance;
		public string rocketPartName;
		
		public RocketPowerupDescription ()
		{
		}
		
		public override void InitializeFromXml (XElement element)
		{
			base.InitializeFromXml (element);
			
			defaultDistance = ParseFloatXmlAttribute(element, "defaultDistance", 0);
			rocketPartName = ParseStringXmlAttribute(element, "rocketPartName", null);
		}
		
		public override bool IsPermanent ()
		{
			// Never permanent, so even a zero duration lets the rocket reach Ending, which
			// RocketPowerup decides by distance.
			return false;
		}
		
		public override ActivePowerup AddActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.AddComponent<RocketPowerup>();
		}
		
		public override ActivePowerup GetActivePowerupComponent (GameObject gameObject)
		{
			return gameObject.GetComponent<RocketPowerup>();
		}
		
		public override bool TryToApplyPowerup (MonsterController playerController)
		{
			RocketPowerup rocketPowerup = playerController.GetComponent<RocketPowerup>();
			// Only an enabled rocket is extended. For example, flyDistance 200 becomes 300 with a
			// defaultDistance of 100, and the method reports true.
			if (rocketPowerup != null && rocketPowerup.enabled)
			{
				rocketPowerup.flyDistance += defaultDistance;
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
