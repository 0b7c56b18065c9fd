// The fps counter FpsCounter is the level's counter (fps) under another name: both
// count the frames of one real second (50 at the fixed step, 51 where the float sum of the steps
// falls just short of a second), or estimate from one frame in the per-duration mode.
using System.Linq;
using UnityEngine;
using Xunit;

public class FpsCounterTests
{
	static string[] Labels(option mode)
	{
		PlayerLoop.Reset();
		PlayerLoop.SceneBuilder = level =>
		{
			new GameObject("fps", typeof(fps));
			new GameObject("FpsCounter", typeof(FpsCounter)).GetComponent<FpsCounter>().PerSecond = mode;
		};
		PlayerLoop.LoadScene(1);
		for (int i = 0; i < 60; i++) PlayerLoop.Frame();
		return GUI.drawn.ToArray();
	}

	[Fact]
	public void BothNamesCountFiftyFramesASecondAtTheFixedStep()
	{
		string[] perSecond = Labels(option.PerSecond);
		Assert.Equal(2, perSecond.Length);
		Assert.Equal(perSecond[0], perSecond[1]);
		Assert.Matches("label \"fps: (50|51)\"", perSecond[0]);
		Assert.Matches("label \"fps: (50|51)\"", Labels(option.PerDuration).Last());
	}

	[Fact]
	public void EscapeQuitsThroughTheCounter()
	{
		Labels(option.PerSecond);
		Input.FeedKeyUp("Escape");
		PlayerLoop.Frame();
		Assert.True(PlayerLoop.quit);
	}
}
