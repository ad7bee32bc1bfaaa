using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from a cleared scene, with the game's static fields as at start-up.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		EngineHost.ClearScene(typeof(TeamManager).Assembly);
	}
}
