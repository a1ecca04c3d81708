/*
 * Exposes its description as LessIciclePowerupDescription and otherwise runs only the base timer.
 */
using UnityEngine;

public class LessIciclePowerup : ActivePowerup
{
	public LessIciclePowerup ()
	{
	}
	
	public Powerups.LessIciclePowerupDescription lessIciclePowerupDescription
	{
		get
		{
			return powerupDescription as Powerups.LessIciclePowerupDescription;
		}
	}
}
