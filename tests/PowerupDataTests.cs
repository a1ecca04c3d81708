/*
 * Checks the powerup descriptions that DescriptionDatabase loads during TestGame.Reset. It covers
 * their count, the in-game and shop lists, lookup by type, the random in-game draw, and the
 * attributes each subclass reads. The last test feeds a DebugEntry element straight to
 * InitializeFromXml.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Powerups;
using Xunit;

public class PowerupDataTests
{
	public PowerupDataTests()
	{
		TestGame.Reset();
	}

	/// <summary>
	/// Maps descriptions to ids in array order, so the list assertions also check the order
	/// returned.
	/// </summary>
	private static List<int> Ids(PowerupDescription[] descriptions)
	{
		return new List<PowerupDescription>(descriptions).ConvertAll(description => description.id);
	}

	[Fact]
	public void DataFileAnswersThePowerupQueries()
	{
		Assert.Equal(12, PowerupGenerator.powerupDescriptions.Count);
		// The two lists overlap at 10001, and 10002, 10004 and 10009 appear only in the shop list.
		Assert.Equal(new List<int> { 10001, 10003, 10005, 10006, 10007, 10008, 10010, 10011, 10012 }, Ids(PowerupGenerator.GetIngamePowerupDescriptions()));
		Assert.Equal(new List<int> { 10001, 10002, 10004, 10009 }, Ids(PowerupGenerator.GetInShopPowerupDescriptions()));
		Assert.Equal(10011, PowerupGenerator.GetPowerupDescription<RocketPowerupDescription>().id);
		// Twenty random draws must each be available in game; this samples the rule rather than
		// proving it.
		for (int i = 0; i < 20; i++)
		{
			Assert.True(PowerupGenerator.GenerateNextIngamePowerupDescription().availableInGame);
		}
	}

	[Fact]
	public void DescriptionsReadTheirAttributes()
	{
		FishFrenzyPowerupDescription frenzy = TestGame.Find<FishFrenzyPowerupDescription>(10005);
		Assert.Equal(8f, frenzy.duration);
		Assert.IsType<StarPickupDescription>(frenzy.pickupDescription);
		Assert.Equal(190002, frenzy.pickupDescription.id);
		Assert.Equal(50, TestGame.Find<FishCratePowerupDescription>(10003).defaultFishCount);
		Assert.Equal(50, TestGame.Find<LessIciclePowerupDescription>(10009).percentLess);
		RocketPowerupDescription rocket = TestGame.Find<RocketPowerupDescription>(10011);
		Assert.Equal(200f, rocket.defaultDistance);
		Assert.Equal("rocket", rocket.rocketPartName);
		Assert.Equal("Icons/rocket", rocket.iconPrefab);
		Assert.Equal("Jump twice in the air.", TestGame.Find<DoubleJumpPowerupDescription>(10001).GetShopComponent().description);
		// 10001 also carries a stackable item component capped at 99.
		Assert.Equal(99, TestGame.Find<PowerupDescription>(10001).GetItemComponentDescription<StackableDescription>().maxCount);
	}

	[Fact]
	public void OnlyAZeroDurationIsPermanentAndTheRocketNeverIs()
	{
		// 10003 has a zero duration and is permanent. 10011 also has a zero duration yet is not,
		// so the zero-duration rule has an exception for the rocket.
		Assert.True(TestGame.Find<PowerupDescription>(10003).IsPermanent());
		Assert.False(TestGame.Find<PowerupDescription>(10001).IsPermanent());
		Assert.Equal(0f, TestGame.Find<PowerupDescription>(10011).duration);
		Assert.False(TestGame.Find<PowerupDescription>(10011).IsPermanent());
	}

	[Fact]
	public void DebugEntryTakesItsFirstChildThatIsADebugDescription()
	{
		DebugEntryDescription entry = new DebugEntryDescription();
		// The unknown first child is skipped and the first recognised debug child is used, so the
		// later ResetTimeOffset is ignored. The entry's name joins "Time " with the child's "+5
		// s".
		entry.InitializeFromXml(XElement.Parse("<DebugEntry name=\"Time \"><Unknown/><OffsetTime name=\"+5 s\" amount=\"5\"/><ResetTimeOffset/></DebugEntry>"));

		Assert.Equal(5, ((OffsetTimeDebugDescription)entry.debug).amount);
		Assert.Equal("Time +5 s", entry.name);
	}
}
