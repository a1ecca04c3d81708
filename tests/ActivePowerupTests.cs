/*
 * Runs the extra life powerup on a fresh scene's player, mostly in 0.5 second frames, and checks
 * its states, the countdown label, paused and dead frames, taking it again, its end effect and its
 * flying HUD icon. The probe is added to the player before any take, and TakePowerup is expected
 * to return that same component rather than a new one.
 */
using Powerups;
using UnityEngine;
using Xunit;

public class ActivePowerupTests
{
	/// <summary>
	/// The extra life component, with its state readable.
	/// </summary>
	public class ProbePowerup : ExtraLifePowerup
	{
		/// <summary>
		/// Exposes the protected state field so the tests can see which step the powerup is in.
		/// </summary>
		public State currentState
		{
			get { return state; }
		}
	}

	private GameScene scene = TestGame.NewScene();
	private ProbePowerup probe;

	public ActivePowerupTests()
	{
		probe = scene.player.gameObject.AddComponent<ProbePowerup>();
	}

	private ActivePowerup TakeExtraLife()
	{
		return scene.mainGame.TakePowerup(TestGame.Find<PowerupDescription>(10002));
	}

	[Fact]
	public void TakenPowerupStepsThroughItsStatesWithACountdown()
	{
		Assert.Same(probe, TakeExtraLife());
		Assert.True(probe.enabled);

		// The label shows the time left rounded up: 4.5 seconds left gives "5" here, and 1.5
		// seconds left gives "2" after seven frames.
		TestGame.RunFrames(1, 0.5f);
		Assert.Equal(ActivePowerup.State.Normal, probe.currentState);
		Assert.Equal("5", scene.countdownLabel.text);
		TestGame.RunFrames(6, 0.5f);
		Assert.Equal(ActivePowerup.State.Normal, probe.currentState);
		Assert.Equal("2", scene.countdownLabel.text);
		TestGame.RunFrames(1, 0.5f);
		// At four seconds one second is left and the state is Ending; the component switches off
		// at five seconds, and the label is empty one frame after that.
		Assert.Equal(ActivePowerup.State.Ending, probe.currentState);
		TestGame.RunFrames(1, 0.5f);
		Assert.True(probe.enabled);
		TestGame.RunFrames(1, 0.5f);
		Assert.False(probe.enabled);
		TestGame.RunFrames(1, 0.5f);
		Assert.Equal(string.Empty, scene.countdownLabel.text);
	}

	[Fact]
	public void PausedAndDeadFramesAreSkippedWhileTheirTimeCounts()
	{
		TakeExtraLife();
		scene.mainGame.gamePaused = true;
		// Twelve paused frames and then two dead ones pass seven seconds, more than the five the
		// powerup lasts, yet it stays Starting; two running frames then reach Ending and a third
		// switches it off.
		TestGame.RunFrames(12, 0.5f);
		Assert.Equal(ActivePowerup.State.Starting, probe.currentState);

		scene.mainGame.gamePaused = false;
		scene.player.dead = true;
		TestGame.RunFrames(2, 0.5f);
		Assert.Equal(ActivePowerup.State.Starting, probe.currentState);

		scene.player.dead = false;
		TestGame.RunFrames(2, 0.5f);
		Assert.Equal(ActivePowerup.State.Ending, probe.currentState);
		TestGame.RunFrames(1, 0.5f);
		Assert.False(probe.enabled);
	}

	[Fact]
	public void TakingItAgainRestartsTheSameComponent()
	{
		TakeExtraLife();
		// Four seconds in, one second is left; taking it again resets the same component to
		// Starting with five seconds, which run out after ten more frames.
		TestGame.RunFrames(8, 0.5f);
		Assert.Equal(1f, probe.GetTimeLeft());

		Assert.Same(probe, TakeExtraLife());
		Assert.Equal(ActivePowerup.State.Starting, probe.currentState);
		Assert.Equal(5f, probe.GetTimeLeft());
		TestGame.RunFrames(9, 0.5f);
		Assert.True(probe.enabled);
		TestGame.RunFrames(1, 0.5f);
		Assert.False(probe.enabled);
	}

	[Fact]
	public void FinishPutsTheEndEffectOnThePlayer()
	{
		probe.powerupEndEffectPrefab = new GameObject("sparkle");
		TakeExtraLife();
		TestGame.RunFrames(11, 0.5f);

		// The cloned end effect is expected as the player's last child, at the player's depth.
		Transform effect = scene.player.transform.GetChild(scene.player.transform.childCount - 1);
		Assert.Equal("sparkle(Clone)", effect.name);
		Assert.Equal(scene.player.transform.position.z, effect.position.z);
	}

	[Fact]
	public void IconPopsUpFromThePlayerAndEndsOnThePlayersPointOnTheHud()
	{
		// The player is stopped so that its screen point, read only after the flight, is the point
		// the icon flew to.
		scene.player.speed = 0f;
		TestGame.RunFrames(12);
		TakeExtraLife();
		FlyingPowerupIcon icon = scene.mainGame.hudPanel.GetComponentInChildren<FlyingPowerupIcon>();
		Assert.Equal("extra_life(Clone)", icon.name);

		TestGame.RunFrames(5);
		Assert.Equal(icon.uiCamera.ViewportToWorldPoint(icon.flyToViewportPosition).y, icon.transform.position.y, 3);
		TestGame.RunFrames(12);
		Vector3 end = icon.uiCamera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(scene.player.transform.position));
		Assert.Equal(end.x, icon.transform.position.x, 3);
		Assert.Equal(end.y, icon.transform.position.y, 3);
		// A destroyed object equals null only through the engine's == operator, so Assert.Null
		// would not see it go.
		Assert.True(icon == null);
	}
}
