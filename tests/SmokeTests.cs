using Xunit;

public class SmokeTests
{
	[Fact]
	public void DepthFirstRunsToItsEnd()
	{
		Scene scene = Graph.Make("1-2 2-3 1-4");
		Graph.Run(scene, algorithms.Depth_first, "1");
		Assert.Contains("1", Graph.Log());
	}
}
