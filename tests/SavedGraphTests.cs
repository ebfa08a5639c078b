/*
 * Every test gets its own temporary PlayerPrefs file in the constructor, and Dispose deletes it
 * and restores the culture. That file holds saved graphs and the stored language, and a later
 * Scene.Load reads it back. The tests cover a full save-and-open round trip, free ids and name
 * lookup, persistence across loads, and the stored language winning over the culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Saved graphs and the language choice; every test keeps its PlayerPrefs in a file of its own.</summary>
public class SavedGraphTests : IDisposable
{
	readonly CultureInfo culture = CultureInfo.CurrentCulture;

	/// <summary>
	/// xUnit builds a new instance for each test, so no test sees another's saved files.
	/// </summary>
	public SavedGraphTests() { PlayerPrefs.path = Path.GetTempFileName(); }

	public void Dispose()
	{
		File.Delete(PlayerPrefs.path);
		CultureInfo.CurrentCulture = culture;
	}

	/// <summary>Nodes, edges and settings as one text, to compare a graph before and after.</summary>
	static string Describe(Main main)
	{
		// Invariant formatting keeps the text unchanged when the culture switches to es-ES.
		var nodes = Api.getAllNodes().Cast<GameObject>().Select(n => FormattableString.Invariant(
			$"{n.name}'{Api.getNodeLabel(n)}'{n.transform.position.x},{n.transform.position.y},{n.transform.position.z}x{((Node)n.GetComponent("Node")).radius}"));
		var edges = Api.getAllEdges().Cast<GameObject>().Select(e => (Edge)e.GetComponent("Edge")).Select(a => FormattableString.Invariant(
			$"{a.origin.name}>{a.end.name}:{a.weight}'{a.label}'{a.directed}"));
		return string.Join(" ", nodes.Concat(edges)) + FormattableString.Invariant(
			$" {main.settings_edge_weights} {main.settings_directed} {main.settings_grid} {Camera.main.orthographicSize} {main.last_node_id}");
	}

	[Fact]
	public void OpeningWhatWasSavedGivesBackTheSameGraph()
	{
		Scene scene = Graph.Make("1-2:2.5 2-3:-4 3-3:7 3-1 4", directed: true, weighted: true);
		Main main = scene.main;
		// The label holds XML special characters, and the weight 0.1 has no exact float value.
		main.createEdge(Graph.Node(scene, "1"), Graph.Node(scene, "2"), 0.1f, "<a & \"b\">", true);
		GameObject lone = Graph.Node(scene, "4");
		((TextMesh)lone.transform.Find("node_label").GetComponent(typeof(TextMesh))).text = "Ñu & <x>";
		((Node)lone.GetComponent("Node")).radius = 1.5f;
		main.settings_grid = true;
		main.last_node_id = 9;
		Camera.main.orthographicSize = 21.5f;
		string before = Describe(main);
		// The culture switches after the snapshot, so saving and loading both run with comma
		// decimals.
		CultureInfo.CurrentCulture = new CultureInfo("es-ES");
		string fid = (string)scene.file_manager.getFid();
		scene.file_manager.save(fid, "g", main.serializeGraph());

		// A fresh load starts empty, so everything compared next comes from the saved data.
		scene = Scene.Load();
		scene.Run(scene.main, scene.main.unserializeGraph(scene.file_manager.getFiledata(fid)));
		Assert.Equal(before, Describe(scene.main));
	}

	[Fact]
	public void ASavedNameIsFoundAndDeleteFreesItsSlot()
	{
		FileManager files = Scene.Load().file_manager;
		files.save((string)files.getFid(), "first", "<graph/>");
		files.save((string)files.getFid(), "second", "<graph/>");
		// The second save gets id 2, and a name that was never saved gives -1.
		Assert.Equal(2, files.getFidFromFilename("second"));
		Assert.Equal(-1, files.getFidFromFilename("third"));
		files.delete("1");
		Assert.Equal(-1, files.getFidFromFilename("first"));
		// The id freed by the delete is handed out again.
		Assert.Equal("1", files.getFid());
	}

	[Fact]
	public void SavedGraphsOutliveARestartAndNoneIsLeftAfterTheLastDelete()
	{
		FileManager files = Scene.Load().file_manager;
		files.save("1", "first", "<graph/>");
		files.save("2", "second", "<graph/>");
		// Loading again reads the ids and names back from the PlayerPrefs file.
		files = Scene.Load().file_manager;
		Assert.Equal("first second", string.Join(" ", files.file_ids.Cast<object>().Select(id => files.getFilename("" + id))));
		files.delete("1");
		files.delete("2");
		files = Scene.Load().file_manager;
		// Once both are deleted, a fresh load finds no ids.
		Assert.Equal(0, files.file_ids.length);
	}

	[Fact]
	public void TheStoredLanguageChoosesTheText()
	{
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		// The stored language wins over the culture in both directions.
		PlayerPrefs.SetString("language", "Spanish");
		Scene.Load();
		Assert.Equal("Sí", Api._t("Yes"));
		CultureInfo.CurrentCulture = new CultureInfo("es-ES");
		PlayerPrefs.SetString("language", "English");
		Scene.Load();
		Assert.Equal("Yes", Api._t("Yes"));
	}
}
