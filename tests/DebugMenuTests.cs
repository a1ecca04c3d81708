/*
 * Checks the debug menu that a freshly built scene lays out in debugMenuGrid, reaching each entry
 * by its child index. Tests drive entries the way the UI would, by sending OnClick or by
 * submitting their UIInput. They then read the effects on the time offset, localisation, music
 * volume and log channels.
 */
using System.Collections.Generic;
using Xunit;

public class DebugMenuTests
{
	private GameScene scene = TestGame.NewScene();

	/// <summary>
	/// Casts the grid child's DebugEntry to the requested subtype; a child holding another kind of
	/// entry makes the cast throw InvalidCastException.
	/// </summary>
	private T Entry<T>(int index) where T : DebugEntry
	{
		return (T)scene.debugMenuGrid.transform.GetChild(index).GetComponent<DebugEntry>();
	}

	[Fact]
	public void EntriesOfTheRightKindAreBuiltFromTheDataInTheGrid()
	{
		List<string> names = new List<string>();
		for (int i = 0; i < scene.debugMenuGrid.transform.childCount; i++)
		{
			names.Add(Entry<DebugEntry>(i).nameLabel.text);
		}
		// The names are listed in grid child order, so indices 0 to 5 used throughout this class
		// refer to these six entries.
		Assert.Equal(new List<string> { "Time +1 hour", "Time reset", "Language test", "Reset game", "Music volume", "Log channels" }, names);
		Assert.IsType<DebugActionEntry>(Entry<DebugEntry>(3));
		Assert.IsType<DebugValueEntry>(Entry<DebugEntry>(4));
		Assert.IsType<DebugTextEntry>(Entry<DebugEntry>(5));

		// One frame later the grid is expected to be empty, so the other tests here use entries
		// before running any frame.
		TestGame.RunFrames(1);
		Assert.Equal(0, scene.debugMenuGrid.transform.childCount);
	}

	[Fact]
	public void ClickingAnActionEntryRunsIt()
	{
		Entry<DebugEntry>(0).gameObject.SendMessage("OnClick");
		Entry<DebugEntry>(0).gameObject.SendMessage("OnClick");
		// Two clicks give 7200 seconds, so each click adds 3600, the hour in the entry's label.
		Assert.Equal(7200f, DateTimeManager.instance.timeOffset);
		Entry<DebugEntry>(1).gameObject.SendMessage("OnClick");
		Assert.Equal(0f, DateTimeManager.instance.timeOffset);

		Entry<DebugEntry>(2).gameObject.SendMessage("OnClick");
		// After the language-test entry, a localised string is expected to begin with "[test] "
		// followed by its key.
		Assert.StartsWith("[test] FEED_MESSAGE", Utils.LocalizationUtils.Get("FEED_MESSAGE"));
	}

	[Fact]
	public void ValueEntrySetsTheVolumeFromValidInputOnly()
	{
		UIInput input = Entry<DebugValueEntry>(4).valueInput;
		Utils.AudioUtils.SetVolume(1f, AudioChannelType.Music);
		// RefreshEntry copies the current music volume into the field, so a volume of 1f shows as
		// "1".
		Entry<DebugValueEntry>(4).RefreshEntry();
		Assert.Equal("1", input.text);

		input.text = "0.5";
		input.Submit();
		Assert.Equal(0.5f, Utils.AudioUtils.GetVolume(AudioChannelType.Music));
		// Text that is not a number leaves the volume at 0.5, and the field is rewritten to the
		// last valid value.
		input.text = "loud";
		input.Submit();
		Assert.Equal(0.5f, Utils.AudioUtils.GetVolume(AudioChannelType.Music));
		Assert.Equal("0.5", input.text);
	}

	[Fact]
	public void TextEntrySetsAndKeepsTheLogChannels()
	{
		UIInput input = Entry<DebugTextEntry>(5).textInput;
		Assert.Equal(string.Empty, input.text);

		// Items are trimmed and empty ones dropped, so " FACEBOOK, ,UI " is stored as
		// "FACEBOOK,UI".
		input.text = " FACEBOOK, ,UI ";
		input.Submit();
		Assert.Equal("FACEBOOK,UI", input.text);
		// Restoring and then re-reading still yields both channels, so the submitted list outlives
		// a restore.
		DebugUtils.RestoreChannels();
		DebugUtils.ReadChannels();
		Assert.Equal(new List<string> { "FACEBOOK", "UI" }, DebugUtils.channels);
	}
}
