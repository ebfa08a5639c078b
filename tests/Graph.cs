using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
	/// <summary>The tests keep their PlayerPrefs in a file of their own and read in the invariant culture (English).</summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Init()
	{
		PlayerPrefs.path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "graph-tests-" + Environment.ProcessId + ".prefs");
		System.IO.File.Delete(PlayerPrefs.path);
		System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
	}
}

/// <summary>
/// Builds graphs for the tests through the scene as the host builds it. An edge list reads
/// "1-2 2-3:5 3-3 4": nodes by name (made as they first appear, on a circle), an optional weight
/// after ':', and a lone name for a node without edges.
/// </summary>
public static class Graph
{
	public static Scene Make(string spec, bool directed = false, bool weighted = false)
	{
		Scene scene = Scene.Load();
		scene.main.settings_directed = directed;
		scene.main.settings_edge_weights = weighted;
		foreach (string item in spec.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = item.Split(':');
			string[] ends = parts[0].Split('-');
			GameObject origin = Node(scene, ends[0]);
			if (ends.Length == 2)
				scene.main.createEdge(origin, Node(scene, ends[1]), parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 1, "", true);
		}
		scene.main.enableWeights(weighted);
		return scene;
	}

	/// <summary>The node of that name, made at the next place on a circle of radius 10 when missing.</summary>
	public static GameObject Node(Scene scene, string name)
	{
		GameObject node = scene.main.getNodeByName(name);
		if (node) return node;
		int index = Api.getAllNodes().length;
		double angle = index * 2 * Math.PI / 12;
		return scene.main.createNode(name, new Vector3((float)(10 * Math.Sin(angle)), (float)(10 * Math.Cos(angle)), 0), name);
	}

	/// <summary>Selects the algorithm, rewinds it, sets the start and end nodes and steps it to the end.</summary>
	public static Algorithm Run(Scene scene, algorithms algorithm, string start = null, string end = null, int max_steps = 500)
	{
		scene.algorithm.selected_algorithm = algorithm;
		scene.algorithm.rewind();
		if (start != null) scene.main.algorithm_start_node = scene.main.getNodeByName(start);
		if (end != null) scene.main.algorithm_end_node = scene.main.getNodeByName(end);
		for (int i = 0; i < max_steps && !scene.algorithm.finished; i++)
			scene.Step();
		Assert.True(scene.algorithm.finished, "the algorithm did not finish");
		return scene.algorithm;
	}

	/// <summary>The log as one text, a line an entry.</summary>
	public static string Log()
	{
		return string.Join("\n", Algorithm.log.Cast<object>());
	}

	public static string[] SelectedNodes()
	{
		return Api.getAllNodes().Cast<GameObject>().Where(n => ((Node)n.GetComponent("Node")).selected).Select(Api.getNodeLabel).ToArray();
	}
}
