using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
	[Fact]
	public void VariablesAndJumpsLeaveTheirValuesInGameState()
	{
		Host.Reset();
		Host.Build(() => {
			new GameObject("sceneRoot");
			new GameObject("uiController").AddComponent<UIController>();
			new GameObject("scenario").AddComponent<ScenarioCreator>();
		});
		ScenarioCreator.instance.Setup("vars");
		Assert.True(Host.RunUntil(() => !GameState.isScenarioRunning, 5));
		Assert.Equal("8", GameState.Instance.GetKey("a"));
		Assert.Equal("bg", GameState.Instance.GetKey("r"));
	}
}
