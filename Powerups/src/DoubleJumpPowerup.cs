/*
 * Sets the player's jumpCount to 2 on Restart and back to 1 on Finish.
 */
using UnityEngine;

public class DoubleJumpPowerup : ActivePowerup
{
	public DoubleJumpPowerup ()
	{
	}
	
	public override void Restart ()
	{
		base.Restart ();
		
		playerController.jumpCount = 2;
	}
	
	public override void Finish ()
	{
		base.Finish ();
		
		playerController.jumpCount = 1;
	}
}
