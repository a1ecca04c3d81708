/*
 * Adds no behaviour of its own; only the inherited timer runs.
 */
using UnityEngine;

public class RemoveInkPowerup : ActivePowerup
{
	public RemoveInkPowerup ()
	{
	}
}
