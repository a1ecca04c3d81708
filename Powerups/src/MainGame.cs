using System.Collections.Generic;
using Powerups;
using UnityEngine;

/// <summary>
/// The run: the track laid out under the player, the pickups on it, the camera behaviour, the coins
/// collected and the power-ups the player takes.
/// </summary>
public class MainGame : MonoBehaviour
{
	private const int STAR_PICKUP_GROUP_ID = 190100;
	
	public static MainGame instance;
	
	public MonsterController playerController;
	public GameObject hudPanel;
	public PowerupCountDownPanel powerupCountDownPanel;
	public int playerLayer;
	public int noCollisionLayer;
	
	public bool gamePaused;
	public bool freezeMode;
	public int coins;
	
	public CameraBehaviour cameraBehaviour;
	public LevelContext levelContext;
	public FishPickupGenerator fishPickupGenerator;
	
	private List<TrackSectionDescription> trackSectionDescriptions;
	private List<TrackSection> trackSections = new List<TrackSection>();
	private float trackLength;
	
	void Awake()
	{
		instance = this;
		
		levelContext = new LevelContext();
		fishPickupGenerator = new FishPickupGenerator(DescriptionDatabase.FindDescription<PickupGroupDescription>(STAR_PICKUP_GROUP_ID));
		trackSectionDescriptions = DescriptionDatabase.FindDescriptions<TrackSectionDescription>();
	}
	
	void Update()
	{
		fishPickupGenerator.UpdatePickups(levelContext, distance);
	}
	
	/// <summary>
	/// The track runs along +Z from 0, so the player's z is how far it has come.
	/// </summary>
	public float distance
	{
		get
		{
			return playerController.cachedTransform.position.z;
		}
	}
	
	public TrackSection currentTrackSection
	{
		get
		{
			return GetTrackSectionAt(distance);
		}
	}
	
	/// <summary>
	/// Sections are laid in the order of their descriptions, over and over, as far as the track is
	/// asked for.
	/// </summary>
	private TrackSection GetTrackSectionAt(float trackDistance)
	{
		while (trackLength <= trackDistance || trackSections.Count == 0)
		{
			TrackSectionDescription trackSectionDescription = trackSectionDescriptions[trackSections.Count % trackSectionDescriptions.Count];
			trackSections.Add(new TrackSection(trackSectionDescription, trackLength));
			trackLength += trackSectionDescription.length;
		}
		
		for (int i = trackSections.Count - 1; i > 0; i--)
		{
			if (trackSections[i].startDistance <= trackDistance)
			{
				return trackSections[i];
			}
		}
		
		return trackSections[0];
	}
	
	public float GetCurrentTrackCameraHeightAtPosition(Vector3 position)
	{
		return GetTrackSectionAt(position.z).trackSectionDescription.height;
	}
	
	/// <summary>
	/// Adds the player's level of upgrade T to the value; at no level it comes back unchanged.
	/// </summary>
	public float GetUpgradedValue<T>(float value) where T : StatUpgradeDescription
	{
		foreach (T upgrade in DescriptionDatabase.FindDescriptions<T>())
		{
			value = upgrade.GetUpgradedValue(value, MainController.instance.GetItemCount(upgrade));
		}
		
		return value;
	}
	
	public void RewardCoinsWithFlycons(int amount)
	{
		coins += amount;
	}
	
	public void ExitFreezeMode(bool immediately)
	{
		freezeMode = false;
	}
	
	public GameObject InstantiateEffectGameObject(GameObject prefab)
	{
		return (GameObject)Object.Instantiate(prefab);
	}
	
	public T SetCameraBehaviour<T>() where T : CameraBehaviour
	{
		T newCameraBehaviour = Camera.main.GetComponent<T>();
		SetCameraBehaviour(newCameraBehaviour);
		
		return newCameraBehaviour;
	}
	
	public void SetCameraBehaviour(CameraBehaviour newCameraBehaviour)
	{
		if (cameraBehaviour != null)
		{
			cameraBehaviour.enabled = false;
		}
		
		cameraBehaviour = newCameraBehaviour;
		cameraBehaviour.enabled = true;
	}
	
	/// <summary>
	/// A power-up the player takes in the run: one already running may take it over, otherwise it
	/// starts on the player. Its icon pops up from the player onto the HUD and flies back to the
	/// player's point on it.
	/// </summary>
	public ActivePowerup TakePowerup(PowerupDescription powerupDescription)
	{
		ActivePowerup activePowerup = null;
		if (!powerupDescription.TryToApplyPowerup(playerController))
		{
			activePowerup = powerupDescription.CreateActivePowerup(playerController);
		}
		
		GameObject icon = powerupDescription.CreateIcon(hudPanel.transform);
		if (icon != null)
		{
			icon.layer = hudPanel.layer;
			FlyingPowerupIcon flyingPowerupIcon = icon.AddComponent<FlyingPowerupIcon>();
			flyingPowerupIcon.startPosition = playerController.cachedTransform.position;
			flyingPowerupIcon.endTransform = playerController.cachedTransform;
		}
		
		return activePowerup;
	}
	
	/// <summary>
	/// The mystery power-up box on the track gives the next in-game power-up.
	/// </summary>
	public ActivePowerup TakeIngamePowerup()
	{
		return TakePowerup(PowerupGenerator.GenerateNextIngamePowerupDescription());
	}
}
