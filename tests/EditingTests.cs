/*
 * The tests build special graphs and edit graphs on a freshly loaded Scene, then read the results
 * back through Api: node and edge counts, degrees, parallel-edge numbering, the points of edge
 * lines, weight labels, UI fades, the loading indicator, buttons and input checks. Several checks
 * compare line point counts before and after enableDirected. The input test fills the static Input
 * lists and empties them in a finally block, so later tests start with no key, button or touch
 * held.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Special graphs, editing rules and the UI helpers, through the scene as the host builds it.</summary>
public class EditingTests
{
	/// <summary>
	/// The first and second arguments go straight to BuildSpecialGraph. Bipartite 2,3 gives 5 nodes
	/// and 6 edges, with degree 3 on the two-node side and 2 on the other. Grid 2,3 gives 2 rows of
	/// 3 nodes, with 4 row edges and 3 column edges, 7 in all. The Platonic rows expect the node
	/// and edge counts of the tetrahedron, octahedron, cube, icosahedron and dodecahedron.
	/// </summary>
	[Theory]
	[InlineData(graphs.Complete, 5, 0, 5, 10, "4, 4, 4, 4, 4")]
	[InlineData(graphs.Cycle, 6, 0, 6, 6, "2, 2, 2, 2, 2, 2")]
	[InlineData(graphs.Wheel, 6, 0, 6, 10, "5, 3, 3, 3, 3, 3")]
	[InlineData(graphs.Star, 5, 0, 5, 4, "4, 1, 1, 1, 1")]
	[InlineData(graphs.Bipartite, 2, 3, 5, 6, "3, 3, 2, 2, 2")]
	[InlineData(graphs.Grid, 2, 3, 6, 7, "2, 3, 2, 2, 3, 2")]
	[InlineData(graphs.Petersen, 0, 0, 10, 15, null)]
	[InlineData(graphs.Herschel, 0, 0, 11, 18, null)]
	[InlineData(graphs.Grotzsch, 0, 0, 11, 20, null)]
	[InlineData(graphs.Platonic, 1, 0, 4, 6, "3, 3, 3, 3")]
	[InlineData(graphs.Platonic, 2, 0, 6, 12, "4, 4, 4, 4, 4, 4")]
	[InlineData(graphs.Platonic, 3, 0, 8, 12, "3, 3, 3, 3, 3, 3, 3, 3")]
	[InlineData(graphs.Platonic, 4, 0, 12, 30, null)]
	[InlineData(graphs.Platonic, 5, 0, 20, 30, null)]
	public void SpecialGraphBuildsItsNodesAndEdges(graphs kind, int first, int second, int nodes, int edges, string degrees)
	{
		// A 1-2 graph exists beforehand, and the exact counts show none of it remains after the
		// build.
		Graph.Make("1-2").BuildSpecialGraph(kind, first, second);
		Assert.Equal(nodes, Api.getAllNodes().length);
		Assert.Equal(edges, Api.getAllEdges().length);
		// Rows with null degrees skip the degree check and test only the counts and connectivity.
		if (degrees != null) Assert.Equal(degrees, Api.getGraphDegrees(false));
		Assert.Equal(1, Api.numConnectedComponents());
	}

	[Fact]
	public void CycleNodesLieEvenlyOnTheCircle()
	{
		Scene scene = Scene.Load();
		scene.BuildSpecialGraph(graphs.Cycle, 4, 0);
		Vector3[] at = Api.getAllNodes().Cast<GameObject>().Select(n => n.transform.position).ToArray();
		// Every node lies 10 from (0,1,0), to 3 decimals, and neighbouring nodes are equally far
		// apart.
		Assert.All(at, p => Assert.Equal(10, Vector3.Distance(p, new Vector3(0, 1, 0)), 3));
		Assert.Equal(Vector3.Distance(at[0], at[1]), Vector3.Distance(at[1], at[2]), 3);
	}

	[Fact]
	public void ParallelEdgesAreNumberedAndTheFifthRefused()
	{
		// One of the four edges runs 2-1, yet all four share one group numbered 0 to 3 with total
		// 4.
		Scene scene = Graph.Make("1-2 2-1 1-2 1-2");
		Edge[] edges = Api.getAllEdges().Cast<GameObject>().Select(e => (Edge)e.GetComponent("Edge")).ToArray();
		Assert.Equal(new[] { 0, 1, 2, 3 }, edges.Select(e => e.multi_index));
		Assert.All(edges, e => Assert.Equal(4, e.multi_total));
		// A fifth edge in either direction returns null, sets the message and leaves the count at
		// 4.
		Assert.Null(scene.main.createEdge(Graph.Node(scene, "2"), Graph.Node(scene, "1"), 1, "", true));
		Assert.Equal("Can't add more than 4 edges between the same pair of nodes", scene.main.message);
		Assert.Equal(4, Api.getAllEdges().length);
		// The graph type is a comma-separated text whose third item names simple or multigraph.
		Assert.Equal("multigraph", Api.getGraphType(false, false).Split(", ")[2]);
	}

	[Fact]
	public void RemoveEdgeKeepsDegreesAndRenumbersTheRest()
	{
		// The loop 3-3 counts twice, so node 3 has degree 3 from 2-3 plus the loop.
		Scene scene = Graph.Make("1-2 1-2 2-3 3-3");
		Assert.Equal("2, 3, 3", Api.getGraphDegrees(false));
		scene.main.removeEdge(Api.getFirstEdgeBetween(Graph.Node(scene, "1"), Graph.Node(scene, "2")));
		scene.main.removeEdge(Api.getFirstEdgeBetween(Graph.Node(scene, "3"), Graph.Node(scene, "3")));
		Assert.Equal("1, 2, 1", Api.getGraphDegrees(false));
		// With directions, each pair reads as (in, out): node 1 only sends 1-2, node 2 receives it
		// and sends 2-3, and node 3 only receives.
		Assert.Equal("(0,1), (1,1), (1,0)", Api.getGraphDegrees(true));
		Edge left = (Edge)Api.getFirstEdgeBetween(Graph.Node(scene, "1"), Graph.Node(scene, "2")).GetComponent("Edge");
		// The remaining 1-2 edge is renumbered to index 0 of 1.
		Assert.Equal((0, 1), (left.multi_index, left.multi_total));
		Assert.Equal(2, Api.getAllEdges().length);
	}

	[Fact]
	public void DirectedEdgesGetArrowPointsAndLoopsAnEllipse()
	{
		Scene scene = Graph.Make("1-2 2-2");
		Edge straight = (Edge)Api.getEdgeByName("1").GetComponent("Edge"), loop = (Edge)Api.getEdgeByName("2").GetComponent("Edge");
		Assert.Equal((2, 100), (straight.line.points3.Length, loop.line.points3.Length));
		scene.main.settings_directed = true;
		Api.enableDirected(true);
		// Turning direction on adds 4 points to both the straight line and the loop, and the
		// shaft's end point is repeated at indexes 1 and 2.
		Assert.Equal((6, 104), (straight.line.points3.Length, loop.line.points3.Length));
		Assert.Equal(straight.line.points3[1], straight.line.points3[2]);
	}

	[Fact]
	public void ParallelEdgesKeepTheirSideWhenDirectedSoTheirWeightsStayBesideThem()
	{
		Scene scene = Graph.Make("1-2:1 1-2:2", weighted: true);
		Edge[] edges = Api.getAllEdges().Cast<GameObject>().Select(e => (Edge)e.GetComponent("Edge")).ToArray();
		Vector3[] starts = edges.Select(e => e.line.points3[0]).ToArray();
		scene.main.settings_directed = true;
		Api.enableDirected(true);
		// Each parallel edge keeps its first point when turned directed, so the two do not swap
		// sides.
		Assert.Equal(starts, edges.Select(e => e.line.points3[0]));
	}

	[Fact]
	public void WeightsAreShownOnlyWhileOn()
	{
		Scene scene = Graph.Make("1-2:3");
		GameObject edge = Api.getEdgeByName("1");
		Renderer weight = edge.transform.Find("w1").GetComponent<Renderer>();
		// The weight of 3 is set, but its renderer stays off because Make turned weights off.
		Assert.False(weight.enabled);
		scene.main.enableWeights(true);
		scene.main.setEdgeWeight(edge, "2.5");
		Assert.True(weight.enabled);
		Assert.Equal("2.5", ((TextMesh)weight.GetComponent(typeof(TextMesh))).text);
		scene.main.enableWeights(false);
		Assert.False(weight.enabled);
	}

	[Fact]
	public void FadesEndAtFullAndNoAlphaAndTheHiddenElementIsInactive()
	{
		Scene scene = Scene.Load();
		GameObject panel = new GameObject("Panel");
		// The panel gets a CanvasGroup starting at alpha 0; the fade only advances as the scene
		// runs.
		Api.setVisibleUI(panel, true, false);
		CanvasGroup group = panel.GetComponent<CanvasGroup>();
		Assert.Equal(0, group.alpha);
		scene.RunUntilIdle();
		Assert.Equal(1, group.alpha);
		// The GUIFadeIn component is removed once the fade is done.
		Assert.Null(panel.GetComponent(typeof(GUIFadeIn)));
		Api.setVisibleUI(panel, false, false);
		scene.RunUntilIdle();
		Assert.Equal(0, group.alpha);
		Assert.False(panel.activeSelf);
		// A true third argument shows the panel at once, with full alpha and active, with no
		// running needed.
		Api.setVisibleUI(panel, true, true);
		Assert.Equal((1f, true), (group.alpha, panel.activeSelf));
	}

	[Fact]
	public void LoadingIndicatorFollowsShowLoading()
	{
		Scene scene = Scene.Load();
		Renderer loading = scene.loading.GetComponent<Renderer>();
		scene.main.showLoading = true;
		// The indicator follows showLoading only after a frame has run.
		Frames.Run(1);
		Assert.True(loading.enabled);
		scene.main.showLoading = false;
		Frames.Run(1);
		Assert.False(loading.enabled);
	}

	[Fact]
	public void ButtonsBackButtonDebounceAndClicksOverTheUI()
	{
		Scene scene = Scene.Load();
		UnityEngine.UI.Button button = new GameObject("Button", typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>();
		Api.disableButton(button);
		// Disabling turns off interaction and fades the disabled colour to alpha 0.2.
		Assert.Equal((false, 0.2f), (button.IsInteractable(), button.colors.disabledColor.a));
		Api.enableButton(button);
		Api.colorButton(button, Color.red);
		Assert.Equal((true, Color.red), (button.IsInteractable(), button.colors.normalColor));
		try
		{
			Frames.Run(20);
			Input.keys_down.Add("escape");
			// After 20 frames a press counts; an immediate second press does not, and one 11
			// frames later counts again.
			Assert.True(Api.backButtonPressed());
			Assert.False(Api.backButtonPressed());
			Frames.Run(11);
			Assert.True(Api.backButtonPressed());
			Assert.True(Api.validClick());
			Input.mouse_buttons_held.Add(0);
			Input.touches.Add(new Touch());
			UnityEngine.EventSystems.EventSystem.current.pointer_over_ui = true;
			// A held button, a touch and the pointer over the UI are all set together, so the test
			// shows only that together they refuse a click.
			Assert.False(Api.validClick());
		}
		finally
		{
			Input.keys_down.Clear();
			Input.mouse_buttons_held.Clear();
			Input.touches.Clear();
		}
	}
}
