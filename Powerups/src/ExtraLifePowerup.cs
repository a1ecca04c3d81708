/*
 * Adds no behaviour of its own and runs only the base timer.
 */
using UnityEngine;

public class ExtraLifePowerup : ActivePowerup
{
	public ExtraLifePowerup ()
	{
	}
}
