/*
 * Drives the scene from GameScene with fixed 0.05 second frames: it works each debug menu entry,
 * buys a rocket upgrade, logs in through FacebookAccess, then takes every power-up in turn and a
 * mystery box. Each frame RunSeconds prints only the HUD texts, coins, distance, camera and player
 * description that changed, plus new console labels.
 */
using System.Collections.Generic;
using Powerups;
using UnityEngine;

/// <summary>
/// Does the engine's part for the game's scene: builds it, runs frames of a fixed length, and
/// takes each power-up of the data file in turn as a player would, printing what the player sees
/// change.
/// </summary>
public static class Program
{
	private const float FRAME_TIME = 0.05f;

	private static GameScene scene;
	private static Dictionary<string, string> shown = new Dictionary<string, string>();
	private static int consoleLinesShown;

	public static void Main()
	{
		// Set before the scene is built, so the components created in Build already see the temp
		// folder.
		Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "GameExample");
		scene = GameScene.Build();

		for (int i = 0; i < scene.debugMenuGrid.transform.childCount; i++)
		{
			DebugEntry entry = scene.debugMenuGrid.transform.GetChild(i).GetComponent<DebugEntry>();
			UIInput input = entry.gameObject.GetComponentInChildren<UIInput>();
			Print("debug menu: " + entry.nameLabel.text + (input != null ? " [" + input.text + "]" : string.Empty));
			// Action entries are clicked through SendMessage; value entries get 0.5 and text
			// entries the debug channel constant, each submitted like typed input.
			if (entry is DebugActionEntry)
			{
				entry.gameObject.SendMessage("OnClick");
				Print("debug menu: clicked " + entry.nameLabel.text + ", time offset " + DateTimeManager.instance.timeOffset + " s");
			}
			else
			{
				input.text = entry is DebugTextEntry ? DebugConstantCore.DEBUG_CHANNEL_FACEBOOK : "0.5";
				input.Submit();
				Print("debug menu: set " + entry.nameLabel.text + " [" + input.text + "]");
			}
		}
		MainController.instance.AddItem(DescriptionDatabase.FindDescription<RocketStatUpgradeDescription>(60006), 1);
		Print("bought: Longer rocket, level " + MainController.instance.GetItemCount(DescriptionDatabase.FindDescription<ItemDescription>(60006)));

		// Three seconds are 60 frames, past the cinematic's 2 second duration, so the camera
		// change shows up within this run.
		RunSeconds(3f);
		FacebookAccess.LoginWithPermissions(new List<FacebookPermissionType> { FacebookPermissionType.email });
		FacebookAccess.QueryBasicInfo(delegate(FacebookResponseType responseType) { Print("facebook profile: " + responseType + ", " + FacebookAccess.GetUser().first_name); });
		// 0.1 seconds is two frames, t = 0 and 0.05, since 0.1 fails the t < 0.099 test.
		RunSeconds(0.1f);

		foreach (PowerupDescription powerupDescription in PowerupGenerator.powerupDescriptions)
		{
			Take(powerupDescription);
		}

		PowerupDescription rocket = PowerupGenerator.GetPowerupDescription<RocketPowerupDescription>();
		// Given one second to run, so the second TakePowerup below lands while this rocket is
		// still going; this first component's flyDistance is printed after it.
		RocketPowerup rocketPowerup = (RocketPowerup)Take(rocket, 1f);
		scene.mainGame.TakePowerup(rocket);
		Print("second rocket: flies " + rocketPowerup.flyDistance + " in all");
		RunUntilFinished(rocketPowerup);

		Print("mystery box");
		RunUntilFinished(scene.mainGame.TakeIngamePowerup());
		RunSeconds(4f);
		Print("run over: " + scene.mainGame.coins + " coins, distance " + Mathf.FloorToInt(scene.mainGame.distance));
	}

	private static ActivePowerup Take(PowerupDescription powerupDescription, float seconds = 0f)
	{
		Print("took " + powerupDescription.name);
		ActivePowerup activePowerup = scene.mainGame.TakePowerup(powerupDescription);
		if (activePowerup == null)
		{
			Print(powerupDescription.name + " starts nothing");
		}
		else if (seconds > 0f)
		{
			RunSeconds(seconds);
		}
		else
		{
			RunUntilFinished(activePowerup);
		}
		return activePowerup;
	}

	private static void RunUntilFinished(ActivePowerup activePowerup)
	{
		while (activePowerup != null && activePowerup.enabled)
		{
			RunSeconds(FRAME_TIME);
		}
		if (activePowerup != null)
		{
			Print(activePowerup.powerupDescription.name + " finished");
		}
	}

	private static void RunSeconds(float seconds)
	{
		// The 0.001 margin absorbs float error in the running sum of 0.05s, so 3 seconds give
		// exactly 60 frames and not a 61st when the sum falls just below 3.
		for (float t = 0f; t < seconds - 0.001f; t += FRAME_TIME)
		{
			Engine.RunFrame(FRAME_TIME);
			Show("countdown", scene.countdownLabel.text);
			Show("clock", scene.timeLabel.text);
			Show("coins", scene.mainGame.coins.ToString());
			// Rounded down to the hundred, so 257.3 shows as 200 and the line prints once per 100
			// units.
			Show("distance", (Mathf.FloorToInt(scene.mainGame.distance / 100f) * 100).ToString());
			Show("camera", scene.mainGame.cameraBehaviour == null ? "start cinematic" : scene.mainGame.cameraBehaviour.GetType().Name);
			Show("player", DescribePlayer());
			// consoleLinesShown counts the GUI labels already printed, so each new label is
			// printed once, in order.
			for (; consoleLinesShown < GUI.labels.Count; consoleLinesShown++)
			{
				Print("console: " + GUI.labels[consoleLinesShown]);
			}
		}
	}

	private static string DescribePlayer()
	{
		MonsterController player = scene.player;
		int magnetEffects = 0;
		int frenzyStars = 0;
		foreach (Pickup pickup in Pickup.allActivePickups)
		{
			magnetEffects += pickup.gameObject.GetComponentInChildren<FishMagnetEffect>() != null ? 1 : 0;
			frenzyStars += pickup.pickupDescription.id == 190002 ? 1 : 0;
		}
		AudioSource audio = player.GetComponent<AudioSource>();
		return player.activePenguinDescription.name + ", scale " + player.transform.localScale.y + ", jumps " + player.jumpCount
			+ (player.invincible ? ", invincible" : string.Empty) + ", shadow " + player.blobShadow.scale
			+ ", tint " + player.penguinContent.GetComponent<Renderer>().sharedMaterial.color.r.ToString("F1")
			+ ", layer " + player.gameObject.layer + (player.rocket.activeSelf ? ", on the rocket" : string.Empty)
			+ ShownParts(player.penguinContent.transform)
			+ ", magnet effects " + magnetEffects + ", frenzy stars " + frenzyStars
			+ (audio != null && audio.isPlaying ? ", loop sound" : string.Empty);
	}

	private static string ShownParts(Transform penguinContent)
	{
		string parts = string.Empty;
		for (int i = 0; i < penguinContent.childCount; i++)
		{
			// Only active children are listed, e.g. ", vacuum" while that part shows.
			parts += penguinContent.GetChild(i).gameObject.activeSelf ? ", " + penguinContent.GetChild(i).name : string.Empty;
		}
		return parts;
	}

	private static void Show(string what, string value)
	{
		string previous;
		// A key prints the first time it is seen and afterwards only when its text differs from
		// the last one printed.
		if (!shown.TryGetValue(what, out previous) || previous != value)
		{
			shown[what] = value;
			Print(what + ": " + value);
		}
	}

	private static void Print(string line)
	{
		System.Console.WriteLine("[" + Time.time.ToString("F2") + "s] " + line);
	}
}
