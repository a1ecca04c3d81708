/*
 * Halves the player's scale and shows the ladybug part on Restart, then puts the saved scale back
 * and hides the part on Finish.
 */
using UnityEngine;

public class ShrinkPowerup : ActivePowerup
{
	private Vector3 defaultScale;
	
	public ShrinkPowerup ()
	{
	}
	
	override public void Restart()
	{
		base.Restart();
		
		// Saved before halving: a scale of 1 becomes 0.5, and Finish restores 1.
		defaultScale = playerController.transform.localScale;
		playerController.transform.localScale *= 0.5f;
		
		// Add ladybug
		PenguinParts.ShowPart(playerController.gameObject, PenguinParts.LADYBUG);
	}
	
	override public void Finish()
	{
		base.Finish();
		
		playerController.transform.localScale = defaultScale;
		
		// Remove ladybug
		PenguinParts.HidePart(playerController.gameObject, PenguinParts.LADYBUG);
	}
}
