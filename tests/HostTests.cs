/*
 * Feeds the Host command scripts through a reader and checks the written text. One script covers a
 * step before any algorithm, grid and cycle builds, adding an edge, a breadth-first run, stats,
 * show and a locked algorithm. The other runs depth-first on an 8×8 grid.
 */
using System.IO;
using Xunit;

public class HostTests
{
	[Fact]
	public void SessionBuildsRunsReportsAndRefusesALockedAlgorithm()
	{
		StringWriter output = new StringWriter();
		new Host(output).Run(new StringReader("step\ngrid 2 2\ncycle 4\nedge 1 3\nalgorithm breadth_first\nstep\nalgorithm breadth_first 1\nrun\nstats\nshow\nalgorithm dijkstra 1 2\nquit\nnew\n"));
		string text = output.ToString();
		// A step with no algorithm only prompts, and cycle 4 replaces the grid, both with 4 nodes
		// and 4 edges.
		Assert.StartsWith("Select an algorithm\nGrid: Nodes: 4, Edges: 4\nCycle: Nodes: 4, Edges: 4", text.Replace("\r", ""));
		Assert.Contains("Select the start node", text);
		Assert.Contains("Breadth-first search", text);
		Assert.Matches("Node visit order: \\(1, 2, [34], [34]\\)", text);
		// Edge 1-3 brings the cycle to 5 edges and nodes 1 and 3 to degree 3. Two odd nodes make
		// it semi-Eulerian but not Eulerian.
		Assert.Contains("Graph type: undirected, unweighted, simple\nNodes: 4\nEdges: 5\nConnected components: 1\nEulerian graph: No\nSemi-Eulerian graph: Yes\nDegrees: 3, 2, 3, 2\n", text.Replace("\r", ""));
		Assert.Contains("\t1 => (2, 4, 3)", text);
		Assert.Contains("node 3 \"3\" at (0.0, -9.0, 0.0) fill rgb(255,0,0) selected", text);
		Assert.Contains("edge 1-3 weight 1 line rgb(255,0,0) selected points 2", text);
		// Only the text before the last " of " is compared, so whatever follows it is ignored.
		Assert.EndsWith("This algorithm is available in the full version", text.Trim().Substring(0, text.Trim().LastIndexOf(" of ")));
	}

	[Fact]
	public void LongRunPrintsEveryLineAfterTheLogIsFull()
	{
		StringWriter output = new StringWriter();
		new Host(output).Run(new StringReader("grid 8 8\nalgorithm depth_first 1\nrun\n"));
		string text = output.ToString().Replace("\r", "");
		Assert.Equal(127, System.Text.RegularExpressions.Regex.Matches(text, "Current node: ").Count);
		// The visit order runs along each row of 8 and then back along the next one.
		Assert.EndsWith("Node visit order: (1, 2, 3, 4, 5, 6, 7, 8, 16, 15, 14, 13, 12, 11, 10, 9, 17, 18, 19, 20, 21, 22, 23, 24, 32, 31, 30, 29, 28, 27, 26, 25, 33, 34, 35, 36, 37, 38, 39, 40, 48, 47, 46, 45, 44, 43, 42, 41, 49, 50, 51, 52, 53, 54, 55, 56, 64, 63, 62, 61, 60, 59, 58, 57)\nAll edges visited from node 1 - Finished", text.Trim());
	}
}
