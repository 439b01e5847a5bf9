using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void MainMenuRunsAndPlayAsksForTheRecipeSelection()
	{
		SceneHost.Menu();
		Engine.Run(3f);
		Assert.True(GameObject.Find("BgSound").GetComponent<AudioSource>().isPlaying);
		Assert.Null(Engine.LevelAsked);

		Engine.Click(GameObject.Find("Play"));

		Assert.Equal("1", Engine.LevelAsked);
		Assert.Empty(Engine.Errors);
	}
}
