/*
 * Checks DateTimeManager: Now is fixed within a frame and shifted by timeOffset in seconds.
 * WaitUntilDateTime finishes on the first frame after the shifted time passes, and the scene's
 * time label shows Now.
 */
using System;
using System.Collections;
using System.Threading;
using UnityEngine;
using Xunit;

public class TimeTests
{
	private GameScene scene = TestGame.NewScene();

	/// <summary>
	/// The one-element array lets the iterator report completion, since iterator methods cannot
	/// take ref parameters.
	/// </summary>
	private IEnumerator WaitUntil(DateTime dateTime, bool[] finished)
	{
		yield return DateTimeManager.instance.WaitUntilDateTime(dateTime);
		finished[0] = true;
	}

	[Fact]
	public void NowStaysTheSameWithinAFrameAndCarriesTheOffset()
	{
		TestGame.RunFrames(1);
		DateTime now = DateTimeManager.instance.Now;
		Thread.Sleep(20);
		// Twenty milliseconds of real time pass, yet Now is unchanged until the next frame.
		Assert.Equal(now, DateTimeManager.instance.Now);
		TestGame.RunFrames(1);
		Assert.NotEqual(now, DateTimeManager.instance.Now);

		// -86400 seconds moves Now back exactly one day.
		DateTimeManager.instance.timeOffset = -86400f;
		Assert.Equal(DateTime.Now.AddDays(-1).Date, DateTimeManager.instance.Now.Date);
	}

	[Fact]
	public void WaitUntilDateTimeEndsOnTheFirstFrameAfterThatTime()
	{
		bool[] finished = new bool[1];
		scene.mainGame.StartCoroutine(WaitUntil(DateTime.Now.AddHours(1), finished));
		TestGame.RunFrames(2);
		Assert.False(finished[0]);

		DateTimeManager.instance.timeOffset = 7200f;
		// Two hours of offset passes the one-hour target, but the wait ends only when the next
		// frame runs.
		Assert.False(finished[0]);
		TestGame.RunFrames(1);
		Assert.True(finished[0]);
	}

	[Fact]
	public void CurrentTimeLabelShowsNowWithItsOffset()
	{
		// 86400 seconds times 400 puts Now 400 days ahead.
		DateTimeManager.instance.timeOffset = 86400f * 400;
		TestGame.RunFrames(1);
		Assert.Equal(DateTimeManager.instance.Now.ToString(), scene.timeLabel.text);
		Assert.StartsWith(DateTime.Now.AddDays(400).ToShortDateString(), scene.timeLabel.text);
	}
}
