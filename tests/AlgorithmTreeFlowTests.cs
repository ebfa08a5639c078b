/*
 * Each test builds a graph from an edge list with Graph.Make, then hands it to Graph.Run, which
 * selects the algorithm, rewinds it, sets any start and end node and steps it until it finishes.
 * The result is then checked through the static Algorithm.message and Algorithm.log, node labels
 * or the selected nodes. Tree and Bridged are shared by several tests. Tests run one at a time
 * because the assembly turns parallelization off, and the message, log and language are static.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The property checks, the tree measures, Complement, Fleury and Ford-Fulkerson, each stepped
/// from rewind() to its result.
/// </summary>
public class AlgorithmTreeFlowTests
{
	// Center 3 (eccentricity 2), diameter 4, centroid 4 (largest part left when it goes: 3).
	const string Tree = "1-2 2-3 3-4 4-5 4-6 4-7";
	// Two triangles joined by the bridge 1-2; 1 and 2 have odd degree.
	const string Bridged = "1-2 2-3 3-4 4-2 1-5 5-6 6-1";

	/// <summary>
	/// Requires the verdict both as the final message and somewhere in the joined log, so a run
	/// that sets only one of the two fails.
	/// </summary>
	static void Ends(string message)
	{
		Assert.Equal(message, Algorithm.message);
		Assert.Contains(message, Graph.Log());
	}

	/// <summary>
	/// Goes through Graph.Node, so a misspelled name makes a new node instead of failing to find
	/// one.
	/// </summary>
	static string Label(Scene scene, string name)
	{
		return ((TextMesh)Graph.Node(scene, name).transform.Find("custom_label").GetComponent(typeof(TextMesh))).text;
	}

	/// <summary>
	/// Each pair of rows gives one graph that passes and one that fails. For example, "1-2 2-3 3-1
	/// 3-4" has degrees 2, 2, 3, 1: two odd nodes make it semi-Eulerian but not Eulerian. The
	/// triangle has no odd node, so it is not semi-Eulerian here.
	/// </summary>
	[Theory]
	[InlineData(algorithms.Eulerian, "1-2 2-3 3-4 4-1", "Finished - The graph is Eulerian")]
	[InlineData(algorithms.Eulerian, "1-2 2-3 3-1 3-4", "Finished - The graph is NOT Eulerian")]
	[InlineData(algorithms.Semi_eulerian, "1-2 2-3 3-1 3-4", "Finished - The graph is semi-Eulerian")]
	[InlineData(algorithms.Semi_eulerian, "1-2 2-3 3-1", "Finished - The graph is NOT semi-Eulerian")]
	[InlineData(algorithms.Is_tree, "1-2 2-3 2-4", "The graph is a tree")]
	[InlineData(algorithms.Is_tree, "1-2 2-3 3-1", "The graph is not a tree")]
	[InlineData(algorithms.Bipartite, "1-2 2-3 3-4 4-1", "The graph is bipartite - Finished")]
	[InlineData(algorithms.Bipartite, "1-2 2-3 3-1", "The graph is NOT bipartite - Finished")]
	[InlineData(algorithms.Complete, "1-2 2-3 3-1", "Finished - The graph is complete")]
	[InlineData(algorithms.Complete, "1-2 2-3", "Finished - The graph is NOT complete")]
	public void PropertyChecksGiveTheirVerdict(algorithms algorithm, string spec, string verdict)
	{
		Graph.Run(Graph.Make(spec), algorithm);
		Ends(verdict);
	}

	[Fact]
	public void TreeCenterUnweightedCutsLeavesDownToTheCenter()
	{
		// Trace for Tree: cutting leaves 1, 5, 6 and 7 leaves 2-3-4, and cutting 2 and 4 leaves 3.
		Graph.Run(Graph.Make(Tree), algorithms.Tree_center_unweighted);
		Ends("Tree center found: (3)");
		Assert.Equal(new[] { "3" }, Graph.SelectedNodes());
	}

	[Fact]
	public void TreeCenterWeightedFollowsTheWeights()
	{
		// Weighted eccentricities are 12 for node 1, 10 for node 2, 11 for node 3 and 12 for node
		// 4, so node 2 wins. Unweighted, this path would have two middle nodes.
		Graph.Run(Graph.Make("1-2:10 2-3:1 3-4:1", weighted: true), algorithms.Tree_center_weighted);
		Ends("Tree center found: (2)");
		Assert.Equal(new[] { "2" }, Graph.SelectedNodes());
	}

	[Theory]
	[InlineData(algorithms.Tree_radius, "The tree radius is 2", "3", "2")]
	[InlineData(algorithms.Tree_diameter, "The tree diameter is 4", "1", "4")]
	public void TreeRadiusAndDiameterLabelEccentricities(algorithms algorithm, string result, string node, string eccentricity)
	{
		// Node 3 is at most 2 edges from any node (1, 5, 6, 7). Node 1 reaches 5 in 4 edges
		// (1-2-3-4-5), which gives the diameter.
		Scene scene = Graph.Make(Tree);
		Graph.Run(scene, algorithm);
		Ends(result);
		Assert.Equal(eccentricity, Label(scene, node));
	}

	[Fact]
	public void TreeNodeEccentricityLabelsDistancesFromTheStart()
	{
		Scene scene = Graph.Make(Tree);
		// The start node comes from the third argument, and the labels hold each node's distance
		// from 3.
		Graph.Run(scene, algorithms.Tree_node_eccentricity, "3");
		Ends("Node eccentricity is 2 - Finished");
		Assert.Equal("2", Label(scene, "1"));
		Assert.Equal("1", Label(scene, "4"));
	}

	[Fact]
	public void TreeCentroidIsTheNodeWithTheSmallestLargestPart()
	{
		// Removing 4 leaves parts of sizes 3, 1, 1 and 1. Removing 3 leaves 2 and 4, so 4 has the
		// smallest largest part.
		Graph.Run(Graph.Make(Tree), algorithms.Tree_centroid);
		Ends("Tree centroid found: (4)");
		Assert.Equal(new[] { "4" }, Graph.SelectedNodes());
	}

	[Fact]
	public void ComplementLeavesOnlyTheMissingEdges()
	{
		// Four nodes give 6 pairs; dropping the path's 3 edges leaves exactly the 3 listed.
		Graph.Run(Graph.Make("1-2 2-3 3-4"), algorithms.Complement);
		Ends("Finished");
		Assert.Equal("1-3, 1-4, 2-4", Api.printEdges(Api.getAllEdges()));
	}

	[Fact]
	public void FleuryCrossesTheBridgeLast()
	{
		// Fleury starts at odd node 1, where 1-2 is refused while 1-5 and 6-1 remain. After the
		// triangle 1-5-6 only 1-2 is left, and the walk finishes around 2-3-4.
		Graph.Run(Graph.Make(Bridged), algorithms.Fleury);
		Ends("Finished");
		Assert.Contains("1-2 acts as a bridge, let's check the other edges", Graph.Log());
		Assert.Contains("Eulerian path: 1-5, 5-6, 6-1, 1-2, 2-3, 3-4, 4-2", Graph.Log());
	}

	[Fact]
	public void FordFulkersonPushesFlowBackToReachTheMaximum()
	{
		// The heaviest path 1-2-3-4 takes 2 and blocks; 1-3 then reaches 4 only by sending
		// back along 2-3, which makes 3 (the cut around node 1).
		Scene scene = Graph.Make("1-2:2 1-3:1 2-3:2 2-4:1 3-4:2", directed: true, weighted: true);
		// The start and end are set after rewind(), inside Graph.Run.
		Graph.Run(scene, algorithms.FordFulkerson, "1", "4");
		Ends("Finished - Flujo max: 3");
		Assert.Contains("Node 2: [1,3]", Graph.Log());
		// The edges leaving node 1 carry 2 and 1, so this cut's capacity, 3, equals the flow
		// found.
		Assert.Equal(new[] { "1" }, Graph.SelectedNodes());
	}

	[Fact]
	public void SpanishLogTranslatesTheBridgeAndCurrentNodeLines()
	{
		Scene scene = Graph.Make(Bridged);
		Localizer.language = SystemLanguage.Spanish;
		// Cleared together with the language change, before the run that should produce Spanish
		// text.
		Localizer.initialized = false;
		Graph.Run(scene, algorithms.Fleury);
		Assert.Contains("1-2 actúa como una arista puente, busquemos otras opciones", Graph.Log());
		// Runs on the same scene Fleury just used, so the log checked is the one from Complement.
		Graph.Run(scene, algorithms.Complement);
		Assert.Contains("Nodo actual: 1", Graph.Log());
	}
}
