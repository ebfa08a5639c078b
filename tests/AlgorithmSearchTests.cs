/*
 * Each test builds a small graph with Graph.Make from a spec such as "1-2:1 3", where pairs are
 * edges with an optional weight and a lone label is an isolated node. It then runs one algorithm
 * through Graph.Run, with optional start and end labels, and checks Algorithm.message, the text
 * from Graph.Log and the selected nodes. The helpers read the painted result back off the scene,
 * either as sorted strings of red edges and red nodes or as assertions on how node colours split
 * the nodes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Searches, colourings, shortest paths, spanning trees, bridges, articulation points and strong
/// components: each run from rewind() through next() to its result; then the refusals of init().
/// </summary>
public class AlgorithmSearchTests
{
	static string RedEdges()
	{
		// Each red edge is written origin-end in its stored direction, and the strings are sorted,
		// so the result does not depend on the order in which edges were created or painted; with
		// single-digit labels the string order matches the numeric order.
		return string.Join(" ", Api.getAllEdges().Cast<GameObject>().Select(e => (Edge)e.GetComponent("Edge"))
			.Where(e => e.line.color == Color.red).Select(e => Api.getNodeLabel(e.origin) + "-" + Api.getNodeLabel(e.end)).OrderBy(s => s));
	}

	static string RedNodes(Scene scene)
	{
		return string.Join(" ", Api.getAllNodes().Cast<GameObject>().Where(n => scene.main.getNodeColor(n) == Color.red).Select(Api.getNodeLabel).OrderBy(s => s));
	}

	/// <summary>The node colours group the nodes as groups says ("1,2 3"), a colour a group.</summary>
	static void AssertColourGroups(Scene scene, string groups)
	{
		// For example "1,2 3" gives the sets {1,2} and {3}, and the first node of each set fixes
		// the colour that its whole set must share.
		string[][] sets = groups.Split(' ').Select(g => g.Split(',')).ToArray();
		Color[] colours = sets.Select(g => scene.main.getNodeColor(Graph.Node(scene, g[0]))).ToArray();
		// As many distinct colours as sets means that no two groups share a colour.
		Assert.Equal(sets.Length, colours.Distinct().Count());
		for (int i = 0; i < sets.Length; i++)
			foreach (string name in sets[i])
				Assert.Equal(colours[i], scene.main.getNodeColor(Graph.Node(scene, name)));
	}

	/// <summary>No edge joins two nodes of one colour, and colours are used in all.</summary>
	static void AssertProperColouring(Scene scene, int colours)
	{
		foreach (GameObject e in Api.getAllEdges())
		{
			Edge edge = (Edge)e.GetComponent("Edge");
			Assert.NotEqual(scene.main.getNodeColor(edge.origin), scene.main.getNodeColor(edge.end));
		}
		// The count runs over every node, isolated ones included, so an extra colour on any node
		// fails the check.
		Assert.Equal(colours, Api.getAllNodes().Cast<GameObject>().Select(scene.main.getNodeColor).Distinct().Count());
	}

	[Fact]
	public void DepthFirstVisitsTheReachableNodesDeepestFirst()
	{
		// Node 6 has no edges, so it is neither visited nor selected; 3 comes before 4 because the
		// search follows 2 down to 3 before it backtracks to 1.
		Scene scene = Graph.Make("1-2 2-3 1-4 4-5 6");
		Graph.Run(scene, algorithms.Depth_first, "1");
		Assert.Contains("Node visit order: (1, 2, 3, 4, 5)", Graph.Log());
		Assert.Equal("All edges visited from node 1 - Finished", Algorithm.message);
		Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Graph.SelectedNodes().OrderBy(s => s));
	}

	[Fact]
	public void BreadthFirstVisitsTheReachableNodesLevelByLevel()
	{
		Scene scene = Graph.Make("1-2 2-3 1-4 4-5 6");
		Graph.Run(scene, algorithms.Breadth_first, "1");
		// Nodes 2 and 4 are both one step from 1, so they come before 3 and 5, which are two steps
		// away.
		Assert.Contains("Node visit order: (1, 2, 4, 3, 5)", Graph.Log());
		Assert.StartsWith("Finished", Algorithm.message);
		Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Graph.SelectedNodes().OrderBy(s => s));
	}

	[Fact]
	public void ConnectivityCountsTheComponentsWhateverNodeItStartsFrom()
	{
		// The components are {1,2}, {3} and {4,5}, and the message counts all three whichever node
		// the run begins from.
		Scene scene = Graph.Make("1-2 3 4-5");
		Graph.Run(scene, algorithms.Connectivity);
		Assert.Equal("Finished (3 components)", Algorithm.message);
		AssertColourGroups(scene, "1,2 3 4,5");
	}

	[Fact]
	public void GreedyColoringColoursATriangleWithATailInThreeColours()
	{
		// The triangle 1-2-3 forces three colours, and the tail 4-5 can reuse them without adding
		// any.
		Scene scene = Graph.Make("1-2 2-3 3-1 3-4 4-5");
		Graph.Run(scene, algorithms.Coloring);
		Assert.EndsWith("Finished (3 colors)", Algorithm.message);
		AssertProperColouring(scene, 3);
	}

	[Fact]
	public void BfsColoringColoursAnEvenCycleInTwoColours()
	{
		// A cycle of six nodes has even length, so two alternating colours are enough.
		Scene scene = Graph.Make("1-2 2-3 3-4 4-5 5-6 6-1");
		Graph.Run(scene, algorithms.BFS_coloring, "1");
		Assert.Equal("Finished (2 colors)", Algorithm.message);
		AssertProperColouring(scene, 2);
	}

	[Fact]
	public void DijkstraFindsTheLightestPathRatherThanTheShortest()
	{
		// The direct edge 1-3 costs 5, but 1-2-3 costs 2, so the lightest path is 1-2-3-4 at 1 + 1
		// + 2 = 4; node 5 lies off that path and is not painted.
		Scene scene = Graph.Make("1-2:1 2-3:1 1-3:5 3-4:2 1-5:1", weighted: true);
		Graph.Run(scene, algorithms.Dijkstra, "1", "4");
		Assert.Equal("Finished with distance 4", Algorithm.message);
		Assert.Equal("1-2 2-3 3-4", RedEdges());
		Assert.Equal("1 2 3 4", RedNodes(scene));
	}

	[Fact]
	public void AStarFindsTheShortestEuclideanPath()
	{
		// On the circle of radius 10, 1-3 spans 60 degrees (10.00), 1-2 and 2-3 span 30 (5.18 each).
		Scene scene = Graph.Make("1-2 2-3 1-3 3-4", weighted: true);
		// Going through 2 would cost 3 × 5.18 = 15.53, so the 60-degree chord 1-3 wins at 10.00 +
		// 5.18 = 15.18.
		Graph.Run(scene, algorithms.A_star, "1", "4");
		Assert.Equal("Finished with distance 15.18", Algorithm.message);
		Assert.Equal("1-3 3-4", RedEdges());
	}

	[Fact]
	public void DfsTreeKeepsTheEdgesThatFoundANewNode()
	{
		Scene scene = Graph.Make("1-2 2-3 1-3 3-4");
		// The search reaches 3 through 2, so when it tries 1-3 the node is already found and that
		// edge stays out of the tree.
		Graph.Run(scene, algorithms.DFS_tree, "1");
		Assert.Contains("Node visit order: (1, 2, 3, 4)\nEdges in tree: 1-2, 2-3, 3-4", Graph.Log());
		Assert.Equal("1-2 2-3 3-4", RedEdges());
	}

	[Fact]
	public void BfsTreeKeepsTheEdgesThatQueuedANewNode()
	{
		Scene scene = Graph.Make("1-2 2-3 1-3 3-4");
		// Starting from 1, the search queues 2 and 3 at once, so 1-3 joins the tree and 2-3 does
		// not.
		Graph.Run(scene, algorithms.BFS_tree, "1");
		Assert.Contains("Node visit order: (1, 2, 3, 4)\nEdges in tree: 1-2, 1-3, 3-4", Graph.Log());
		Assert.Equal("1-2 1-3 3-4", RedEdges());
	}

	[Fact]
	public void PrimGrowsTheMinimumSpanningTreeFromTheStartNode()
	{
		Scene scene = Graph.Make("1-2:1 2-3:2 1-3:5 3-4:3 4-1:7", weighted: true);
		// From 4, the lighter edge is 3-4 (3) rather than 4-1 (7); the tree then adds 2-3 (2) and
		// finally 1-2 (1), for 3 + 2 + 1 = 6, in the order the log shows.
		Graph.Run(scene, algorithms.Prim, "4");
		Assert.Contains("Tree edges: 3-4, 2-3, 1-2", Graph.Log());
		Assert.Equal("Total weight: 6", Algorithm.message);
		Assert.Equal("1-2 2-3 3-4", RedEdges());
	}

	[Fact]
	public void KruskalBuildsTheMinimumSpanningForest()
	{
		Scene scene = Graph.Make("1-2:1 2-3:2 3-1:3 4-5:1", weighted: true);
		// Edges are taken lightest first: 1-2 and 4-5 (both weight 1), then 2-3 (2); 3-1 (3) would
		// close the cycle 1-2-3. The total is 1 + 1 + 2 = 4.
		Graph.Run(scene, algorithms.Kruskal);
		Assert.Contains("Tree/forest edges: 1-2, 4-5, 2-3", Graph.Log());
		Assert.Equal("Total weight: 4", Algorithm.message);
		Assert.Equal("1-2 2-3 4-5", RedEdges());

		// A light loop closes a cycle by itself and is never taken.
		Graph.Run(Graph.Make("1-1:1 1-2:2", weighted: true), algorithms.Kruskal);
		// The newline straight after 1-2 shows that no other edge follows it in the list.
		Assert.Contains("Tree/forest edges: 1-2\n", Graph.Log());
		Assert.Equal("Total weight: 2", Algorithm.message);
	}

	[Fact]
	public void BridgesFindsTheBridgeAndPassesOverTheMultiEdge()
	{
		// The doubled 1-2 is reported as a multi-edge, and 3-4-5 forms a cycle, so 2-3 is the only
		// edge whose removal splits the graph.
		Scene scene = Graph.Make("1-2 1-2 2-3 3-4 4-5 5-3");
		Graph.Run(scene, algorithms.Bridges);
		Assert.Contains("2-1 is a multi-edge and can't be a bridge\n\nBridge edges: 2-3\nFinished", Graph.Log());
		Assert.Equal("2-3", RedEdges());
	}

	[Fact]
	public void ArticulationFindsARootAndAnInnerCutNode()
	{
		// Removing 1 cuts 2 off from the rest, and removing 3 cuts off 4 and 5; the pattern
		// accepts the two points in either order.
		Scene scene = Graph.Make("1-2 1-3 3-4 4-5 5-3");
		Graph.Run(scene, algorithms.Articulation);
		Assert.Matches(@"Articulation points: \((1, 3|3, 1)\)\nFinished", Graph.Log());
		Assert.Equal("1 3", RedNodes(scene));
	}

	[Fact]
	public void TarjanFindsTheStronglyConnectedComponents()
	{
		// Here the edges are directed: 1→2→3→1 and 4⇄5 are cycles, and 6 only points into 4. The
		// deeper component {5,4} closes before {3,2,1}, and 6 has no incoming edge, so it is
		// reached last as a new start and forms a component of its own.
		Scene scene = Graph.Make("1-2 2-3 3-1 3-4 4-5 5-4 6-4", directed: true);
		Graph.Run(scene, algorithms.Tarjan_components);
		Assert.Contains("Component found: (5, 4)\n\nComponent found: (3, 2, 1)\n\nCurrent node: 6\n\nComponent found: (6)\n\nFinished", Graph.Log());
		AssertColourGroups(scene, "1,2,3 4,5 6");
	}

	/// <summary>
	/// Each row gives the algorithm, the spec, the directed and weighted flags, the start and end
	/// labels, and the exact refusal text. The Fleury star gives node 1 degree 3 and three leaves
	/// of degree 1, so four nodes have odd degree.
	/// </summary>
	[Theory]
	[InlineData(algorithms.Bridges, "1-2 3", false, false, null, null, "Connected graph required")]
	[InlineData(algorithms.Tarjan_components, "1-2", false, false, null, null, "Directed graph required")]
	[InlineData(algorithms.Bridges, "1-2", true, false, null, null, "Undirected graph required")]
	[InlineData(algorithms.Tree_center_weighted, "1-2", false, false, null, null, "The graph must be weighted")]
	[InlineData(algorithms.Tree_center_unweighted, "1-2", false, true, null, null, "The graph must be unweighted")]
	[InlineData(algorithms.Complete, "1-2 2-2", false, false, null, null, "The graph must not contain loops")]
	[InlineData(algorithms.Tree_radius, "1-2 2-3 3-1", false, false, null, null, "The graph must be a tree")]
	[InlineData(algorithms.Complete, "1-2 1-2", false, false, null, null, "The graph must not contain multi-edges")]
	[InlineData(algorithms.Fleury, "1-2 1-3 1-4", false, false, null, null, "The graph must be Eulerian or semi-Eulerian")]
	[InlineData(algorithms.Dijkstra, "1-2:-1", false, true, "1", "2", "Can't run this algorithm with negative weights")]
	[InlineData(algorithms.Dijkstra, "1-2", false, true, "1", "1", "Start and end nodes are the same")]
	public void InitRefusesAGraphThatBreaksAPrecondition(algorithms algorithm, string spec, bool directed, bool weighted, string start, string end, string refusal)
	{
		Scene scene = Graph.Make(spec, directed, weighted);
		Graph.Run(scene, algorithm, start, end);
		Assert.Equal(refusal, Algorithm.message);
		// A refused run leaves no node selected.
		Assert.Empty(Graph.SelectedNodes());
	}
}
