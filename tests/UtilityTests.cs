/*
 * Plain unit tests for helpers that need no scene: two MD5 helpers, a seeded random generator, a
 * small hash set, and the comparer that orders analytics items.
 */
using System.Collections.Generic;
using GA_Submit;
using g.utils;
using Xunit;

public class UtilityTests
{
	[Fact]
	public void BothMd5HelpersGiveTheStandardLowercaseDigest()
	{
		Assert.Equal("5d41402abc4b2a76b9719d911017c592", MD5.MD5Sum("hello"));
		Assert.Equal("5d41402abc4b2a76b9719d911017c592", MD5Wrapper.Md5Sum("hello"));
	}

	[Fact]
	public void GRandomGivesJavasSequenceForTheSameSeed()
	{
		GRandom random = new GRandom(42);
		Assert.Equal(-1170105035, random.nextInt());
		Assert.Equal(0.054665208f, random.nextFloat());
		Assert.Equal(0.6832234717598454, random.nextDouble());
		Assert.False(random.nextBoolean());
		Assert.Equal(-248792245, random.nextInt());
		// Setting the same seed again restarts the sequence from its first value.
		random.setSeed(42);
		Assert.Equal(-1170105035, random.nextInt());
	}

	[Fact]
	public void TheHashSetAddsOnceAndReportsMembership()
	{
		g.utils.HashSet<string> set = new g.utils.HashSet<string>();
		Assert.True(set.Add("a"));
		Assert.False(set.Add("a"));
		Assert.True(set.Contains("a"));
		Assert.False(set.Contains("b"));
		Assert.Equal(1, set.Count);
	}

	[Fact]
	public void ItemsSortEventsFirstThenNewerFirst()
	{
		var items = new List<Item>
		{
			new Item { Type = CategoryType.GA_Log, AddTime = 5f },
			new Item { Type = CategoryType.GA_Event, AddTime = 1f },
			new Item { Type = CategoryType.GA_Event, AddTime = 3f },
		};
		items.Sort(new ItemComparer());
		// Events sort before logs, and within each type a larger AddTime comes first, giving 3, 1,
		// 5.
		Assert.Equal(new[] { 3f, 1f, 5f }, items.ConvertAll(i => i.AddTime));
	}
}
