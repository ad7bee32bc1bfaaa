/*
 * Runs the whole example program and expects exit code 0 and currentGoal 1.
 */
using UnityEngine;
using Xunit;

public class ExampleMissionTests : SceneTest
{
	[Fact]
	public void TheExampleMissionEndsWithTheEliminateGoalComplete()
	{
		Assert.Equal(0, Program.Main());
		Assert.Equal(1, LevelGoalManager.goalManager.currentGoal);
	}
}
