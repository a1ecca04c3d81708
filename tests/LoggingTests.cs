/*
 * Checks DebugUtils.Log through two outputs. The engine log is captured by redirecting
 * Console.Out. The on-screen console is read through GUI.labels on the following frame; there,
 * messages on enabled channels are wrapped in a colour tag, unknown channels are dropped, and only
 * the newest 200 lines are kept.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LoggingTests
{
	private GameScene scene = TestGame.NewScene();

	/// <summary>
	/// Restores the real writer in finally, so a failing action cannot leave later output
	/// redirected.
	/// </summary>
	private string CaptureEngineLog(System.Action action)
	{
		TextWriter standardOutput = System.Console.Out;
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			System.Console.SetOut(standardOutput);
		}
		return log.ToString();
	}

	[Fact]
	public void EnabledChannelsLogInTheirColourToTheEngineLogAndTheConsole()
	{
		TestGame.RunFrames(1);
		DebugUtils.channels = new List<string> { "A", "B", "C", "D", "E" };

		string log = CaptureEngineLog(delegate
		{
			DebugUtils.Log("first", "A");
			DebugUtils.Log("second", "B");
			DebugUtils.Log("fifth", "E");
			DebugUtils.Log("dropped", "OFF");
			DebugUtils.Log("plain");
		});
		// Channels A and E both use FF8000, and a message with no channel is written without a
		// colour tag.
		Assert.Equal("<color=#FF8000>first</color>\n<color=#4682B4>second</color>\n<color=#FF8000>fifth</color>\nplain\n", log.Replace("\r", string.Empty));

		TestGame.RunFrames(1);
		Assert.Equal(new List<string> { "first", "second", "fifth", "plain" }, GUI.labels);
	}

	[Fact]
	public void ConsoleKeepsItsLast200Lines()
	{
		TestGame.RunFrames(1);
		CaptureEngineLog(delegate
		{
			for (int i = 0; i < 205; i++)
			{
				DebugUtils.Log("line " + i);
			}
		});

		TestGame.RunFrames(1);
		Assert.Equal(200, GUI.labels.Count);
		Assert.Equal("line 5", GUI.labels[0]);
		Assert.Equal("line 204", GUI.labels[199]);
	}
}
