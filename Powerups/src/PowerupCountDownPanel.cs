using UnityEngine;

/// <summary>
/// Shows the whole seconds left of the last power-up shown, each frame until that power-up is
/// disabled.
/// </summary>
public class PowerupCountDownPanel : MonoBehaviour
{
	public UILabel label;
	
	private ActivePowerup activePowerup;
	
	public void ShowPowerup(ActivePowerup activePowerup)
	{
		this.activePowerup = activePowerup;
		enabled = true;
	}
	
	void Update()
	{
		if (activePowerup == null || !activePowerup.enabled)
		{
			label.text = string.Empty;
			enabled = false;
			return;
		}
		
		label.text = Mathf.CeilToInt(activePowerup.GetTimeLeft()).ToString();
	}
}
