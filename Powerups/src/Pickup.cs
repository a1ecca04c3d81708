using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pickup on the track. allActivePickups holds every enabled one.
/// </summary>
public class Pickup : MonoBehaviour
{
	public static List<Pickup> allActivePickups = new List<Pickup>();
	
	public GamePickupDescription pickupDescription;
	
	void OnEnable()
	{
		allActivePickups.Add(this);
	}
	
	void OnDisable()
	{
		allActivePickups.Remove(this);
	}
}
