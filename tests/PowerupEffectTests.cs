/*
 * Runs each powerup's effect in a freshly built scene, with frames of a quarter second. Take looks
 * a powerup up by id and passes it to TakePowerup, which returns its ActivePowerup component or
 * null. Tests check what the effect changes on the player, pickups, camera and sound while active,
 * and that each change is undone once the component disables itself. Taking the rocket again adds
 * to the running rocket's fly distance.
 */
using System.Collections.Generic;
using Powerups;
using UnityEngine;
using Xunit;

public class PowerupEffectTests
{
	private GameScene scene = TestGame.NewScene();

	private ActivePowerup Take(int id)
	{
		return scene.mainGame.TakePowerup(TestGame.Find<PowerupDescription>(id));
	}

	/// <summary>
	/// Runs at most 400 frames, 100 seconds at the default step, and stops once the powerup
	/// disables itself. It fails if the powerup is still enabled.
	/// </summary>
	private void RunUntilFinished(ActivePowerup activePowerup)
	{
		for (int i = 0; i < 400 && activePowerup.enabled; i++)
		{
			TestGame.RunFrames(1);
		}
		Assert.False(activePowerup.enabled);
	}

	/// <summary>
	/// Searches only direct children of penguinContent; a part that is not found counts as hidden.
	/// </summary>
	private bool PartShown(string partName)
	{
		Transform content = scene.player.penguinContent.transform;
		for (int i = 0; i < content.childCount; i++)
		{
			if (content.GetChild(i).name == partName)
			{
				return content.GetChild(i).gameObject.activeSelf;
			}
		}
		return false;
	}

	[Fact]
	public void DoubleJumpGivesTwoJumpsUntilItEnds()
	{
		ActivePowerup doubleJump = Take(10001);
		Assert.Equal(2, scene.player.jumpCount);
		RunUntilFinished(doubleJump);
		Assert.Equal(1, scene.player.jumpCount);
	}

	[Fact]
	public void FishCratePaysItsUpgradedCoinsFlooredAndFinishes()
	{
		// With item 60001 the crate pays 62 coins, its upgraded amount floored, and finishes
		// within two frames.
		MainController.instance.AddItem(TestGame.Find<ItemDescription>(60001), 1);
		ActivePowerup crate = Take(10003);
		TestGame.RunFrames(2);
		Assert.Equal(62, scene.mainGame.coins);
		Assert.False(crate.enabled);
	}

	[Fact]
	public void FishDoublerStartsNoComponent()
	{
		// The fish doubler returns no component, and no countdown is shown afterwards.
		Assert.Null(Take(10004));
		TestGame.RunFrames(1);
		Assert.Equal(string.Empty, scene.countdownLabel.text);
	}

	[Fact]
	public void FishFrenzySwapsTheStarsAndSwapsThemBack()
	{
		// Stopping the player lets one frame spawn exactly nine pickups to check.
		scene.player.speed = 0f;
		TestGame.RunFrames(1);
		Assert.Equal(9, Pickup.allActivePickups.Count);

		ActivePowerup frenzy = Take(10005);
		// During the frenzy every active pickup uses description 190002 and the name frenzy_star;
		// afterwards they return to 190001.
		Assert.All(Pickup.allActivePickups, pickup => Assert.Equal(190002, pickup.pickupDescription.id));
		Assert.Equal("frenzy_star", Pickup.allActivePickups[0].name);
		RunUntilFinished(frenzy);
		Assert.All(Pickup.allActivePickups, pickup => Assert.Equal(190001, pickup.pickupDescription.id));
	}

	[Fact]
	public void FishMagnetShowsTheVacuumAndPullsEveryPickupUntilItEnds()
	{
		// With two of item 60003 the magnet's time left starts at 10 seconds. The loop sound plays
		// at the character channel's volume of 0.25.
		MainController.instance.AddItem(TestGame.Find<ItemDescription>(60003), 2);
		Utils.AudioUtils.SetVolume(0.25f, AudioChannelType.Character);
		TestGame.RunFrames(1);

		ActivePowerup magnet = Take(10006);
		Assert.True(PartShown(PenguinParts.VACUUM));
		Assert.Equal(10f, magnet.GetTimeLeft());
		AudioSource loopSound = scene.player.GetComponent<AudioSource>();
		Assert.True(loopSound.isPlaying);
		Assert.Equal(0.25f, loopSound.volume);
		TestGame.RunFrames(8);
		// After eight frames each pickup holds a FishMagnetEffect child, and the first has been
		// pulled below a height of 1.
		Assert.All(Pickup.allActivePickups, pickup => Assert.NotNull(pickup.gameObject.GetComponentInChildren<FishMagnetEffect>()));
		Assert.True(Pickup.allActivePickups[0].transform.position.y < 1f);
		// A second magnet taken mid-effect must leave nothing behind. After the first ends, the
		// vacuum, the effects and the audio source are all gone.
		Take(10006);

		RunUntilFinished(magnet);
		TestGame.RunFrames(8);
		Assert.False(PartShown(PenguinParts.VACUUM));
		Assert.All(Pickup.allActivePickups, pickup => Assert.Null(pickup.gameObject.GetComponentInChildren<FishMagnetEffect>()));
		// Unity's overloaded == is used because a destroyed component compares equal to null,
		// which Assert.Null would not detect.
		Assert.True(scene.player.GetComponent<AudioSource>() == null);
	}

	[Fact]
	public void GiantChangesThePenguinAndPutsEverythingBack()
	{
		MonsterChaseCamera chaseCamera = Camera.main.GetComponent<MonsterChaseCamera>();
		Material material = scene.player.penguinContent.GetComponent<Renderer>().sharedMaterial;
		// The giant swaps the penguin to 70100, makes it invincible, scales the blob shadow to 3.5
		// and plays spin. Ending it restores 70000, a scale of 1 and the white tint.
		ActivePowerup giant = Take(10007);
		Assert.Equal(70100, scene.player.activePenguinDescription.id);
		Assert.True(scene.player.invincible);
		Assert.Equal(3.5f, scene.player.blobShadow.scale);
		Assert.Equal("spin", scene.player.penguinContent.GetComponent<Animation>().playing);
		Take(10007);
		// The camera height is changed during the effect to show that ending the giant resets it
		// to 3.
		chaseCamera.height = 10f;

		TestGame.RunFrames(22);
		Assert.True(material.color.r > 0f);
		RunUntilFinished(giant);
		Assert.Equal(70000, scene.player.activePenguinDescription.id);
		Assert.False(scene.player.invincible);
		Assert.Equal(1f, scene.player.blobShadow.scale);
		Assert.Equal(Color.white, material.color);
		Assert.True(scene.player.GetComponent<AudioSource>() == null);
		Assert.Equal(3f, chaseCamera.height);
		Assert.Equal(1f, scene.player.transform.localScale.y);
	}

	[Fact]
	public void GiantDestroyedWhileItsTintFadesTakesTheTintOff()
	{
		Material material = scene.player.penguinContent.GetComponent<Renderer>().sharedMaterial;
		ActivePowerup giant = Take(10007);
		TestGame.RunFrames(22);
		// Destroying the component mid-tint must still restore white, because the shared material
		// is used by every renderer that holds it.
		Object.Destroy(giant);
		TestGame.RunFrames(1);
		Assert.Equal(Color.white, material.color);
	}

	[Fact]
	public void RocketFliesItsDistanceAndLandsOnALandingSection()
	{
		TestGame.RunFrames(10);
		RocketPowerup rocket = (RocketPowerup)Take(10011);
		// During flight the player and the rocket are on layer 9; on landing the player returns to
		// layer 8.
		Assert.Equal(9, scene.player.gameObject.layer);
		Assert.Equal(9, scene.player.rocket.layer);
		Assert.True(scene.player.rocket.activeSelf);
		Assert.Equal(RocketPowerup.ROCKET_ANIMATION_IDLE, scene.player.planeAnimation.playing);
		Assert.IsType<RocketCamera>(scene.mainGame.cameraBehaviour);
		Assert.Equal(200f, rocket.flyDistance);

		// The second rocket adds its 200 to the running rocket, giving 400.
		scene.mainGame.TakePowerup(TestGame.Find<PowerupDescription>(10011));
		Assert.Equal(400f, rocket.flyDistance);
		TestGame.RunFrames(8);
		Assert.True(scene.player.transform.position.y > 1f);
		Assert.True(scene.mainGame.distance > 60f);

		RunUntilFinished(rocket);
		// The flight ends within 30 of GetEndDistance on a section tagged landing. The rocket is
		// then hidden, the chase camera is back and the player is enabled again.
		Assert.True(scene.mainGame.distance >= rocket.GetEndDistance() - 30f);
		Assert.True(scene.mainGame.currentTrackSection.trackSectionDescription.HasTag("landing"));
		Assert.Equal(8, scene.player.gameObject.layer);
		Assert.False(scene.player.rocket.activeSelf);
		Assert.Equal(RocketPowerup.ANIMATION_NONE, scene.player.planeAnimation.playing);
		Assert.IsType<MonsterChaseCamera>(scene.mainGame.cameraBehaviour);
		Assert.True(scene.player.enabled);
	}

	[Fact]
	public void RocketTakenInTheStartCinematicFollowsIt()
	{
		// Taken in a fresh scene, the rocket first leaves the camera behaviour unset, and
		// RocketCamera takes over within nine frames. Two of item 60006 raise the distance to 300.
		MainController.instance.AddItem(TestGame.Find<ItemDescription>(60006), 2);
		RocketPowerup rocket = (RocketPowerup)Take(10011);
		Assert.Equal(300f, rocket.flyDistance);
		Assert.Null(scene.mainGame.cameraBehaviour);
		TestGame.RunFrames(9);
		Assert.IsType<RocketCamera>(scene.mainGame.cameraBehaviour);
	}

	[Fact]
	public void ShrinkHalvesThePlayerWithALadybugUntilItEnds()
	{
		ActivePowerup shrink = Take(10012);
		// Shrink halves the scale and shows the ladybug part until it ends.
		Assert.Equal(0.5f, scene.player.transform.localScale.x);
		Assert.True(PartShown(PenguinParts.LADYBUG));
		RunUntilFinished(shrink);
		Assert.Equal(1f, scene.player.transform.localScale.x);
		Assert.False(PartShown(PenguinParts.LADYBUG));
	}
}
