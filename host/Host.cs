/*
 * Drives the app's scene from text commands. Run reads lines, and Execute splits each one on
 * spaces and dispatches on the first word to the same Main, Api, Algorithm and FileManager calls
 * that the screens make; replies go to the output writer. A malformed number, a missing node or
 * edge, a bad index or an unknown word ends only that command, with a "?" line. Algorithm commands
 * share state: selectAlgorithm rewinds and sets algorithm_chosen, ready gates every step on it and
 * on the chosen start and end nodes, and printLog keeps printed_log so that each log line prints
 * once. Commands that replace the graph clear algorithm_chosen.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the part of the app's screens: each typed command makes the calls that the matching taps
/// make, runs the frames they need and prints what the screen would show.
/// </summary>
public class Host
{
	/// <summary>
	/// Each Host loads a fresh scene, which resets the frame loop and every object, so two hosts in
	/// one process do not share a graph.
	/// </summary>
	public Scene scene = Scene.Load();
	TextWriter output;
	/// <summary>
	/// The log entries as they stood at the last print, kept as objects so that printLog can
	/// compare them by reference.
	/// </summary>
	System.Collections.Generic.List<object> printed_log = new System.Collections.Generic.List<object>();
	/// <summary>
	/// Set only by a successful algorithm command; new, open and special graph builds clear it, so
	/// stepping then prompts for an algorithm again.
	/// </summary>
	bool algorithm_chosen = false;

	public Host(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>Reads commands until "quit" or the end of the input.</summary>
	public void Run(TextReader input)
	{
		string line;
		while ((line = input.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				// Only format, index and argument exceptions are caught here; any other exception
				// ends Run.
				Execute(line.Trim());
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				output.WriteLine("? " + line + " (" + e.Message + ")");
			}
		}
	}

	GameObject node(string name)
	{
		GameObject found = scene.main.getNodeByName(name);
		// Unity's bool conversion of an Object fails for null and for destroyed objects alike.
		if (!found) throw new ArgumentException("no node " + name);
		return found;
	}

	GameObject edge(string a, string b)
	{
		GameObject found = Api.getFirstEdgeBetween(node(a), node(b));
		if (!found) throw new ArgumentException("no edge " + a + "-" + b);
		return found;
	}

	static float number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	public void Execute(string line)
	{
		// Repeated spaces give no empty words, so "node  a 1 2" reads the same as "node a 1 2".
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		Main main = scene.main;
		// Any second word other than "on", or none at all, means off.
		bool on = w.Length > 1 && w[1] == "on";
		graphs kind;
		switch (w[0])
		{
			case "new":
				algorithm_chosen = false;
				main.clearGraph();
				break;
			case "node":
				// Words after the coordinates form the label, spaces included; with no label, the
				// name is shown.
				main.createNode(w[1], new Vector3(number(w[2]), number(w[3]), 0), w.Length > 4 ? string.Join(" ", w.Skip(4)) : w[1]);
				break;
			case "edge":
				// Weight defaults to 1 and the label to empty; the pair check is on, so a refused
				// edge prints Main's message.
				if (!main.createEdge(node(w[1]), node(w[2]), w.Length > 3 ? number(w[3]) : 1, w.Length > 4 ? string.Join(" ", w.Skip(4)) : string.Empty, true))
					output.WriteLine(main.message);
				break;
			case "remove":
				main.removeEdge(edge(w[2], w[3]));
				break;
			case "weight":
				main.setEdgeWeight(edge(w[1], w[2]), w[3]);
				break;
			case "directed":
				main.settings_directed = on;
				Api.enableDirected(on);
				break;
			case "weights":
				main.settings_edge_weights = on;
				main.enableWeights(on);
				break;
			case "degrees":
				Api.toggle_degrees(on, main.settings_directed);
				break;
			// Only a two-word grid toggles snapping; "grid 3 4" falls to default, where the name
			// parses as the Grid family and builds that graph.
			case "grid" when w.Length == 2:
				main.settings_grid = on;
				Api.drawGrid(on, false);
				if (on) Api.snapAll();
				break;
			case "algorithm":
				selectAlgorithm(w);
				break;
			case "step":
				// A step that returns false (a prompt was printed) ends the loop early, e.g. "step
				// 5" with no start node prints one prompt and stops.
				for (int i = 0; i < (w.Length > 1 ? int.Parse(w[1]) : 1) && step(); i++) { }
				break;
			case "run":
				// Stops after the step that finishes the algorithm, or at once if it is not ready.
				while (step() && !scene.algorithm.finished) { }
				break;
			case "stats":
				stats();
				break;
			case "show":
				show();
				break;
			case "save":
				save(string.Join(" ", w.Skip(1)));
				break;
			case "list":
				foreach (object fid in scene.file_manager.file_ids)
					output.WriteLine(scene.file_manager.getFilename("" + fid));
				break;
			case "open":
			case "delete":
				// A name that is not saved gives -1, which becomes the "?" reply.
				int fid_found = scene.file_manager.getFidFromFilename(string.Join(" ", w.Skip(1)));
				if (fid_found == -1) throw new ArgumentException("no saved graph of that name");
				if (w[0] == "delete")
					scene.file_manager.delete("" + fid_found);
				else
				{
					algorithm_chosen = false;
					scene.Run(main, main.unserializeGraph(scene.file_manager.getFiledata("" + fid_found)));
				}
				break;
			case "language":
				PlayerPrefs.SetString("language", w[1]);
				// Only the stored preference changes; the running Localizer keeps its language.
				output.WriteLine("language " + w[1] + ": takes effect at the next start");
				break;
			case "export":
				string path = main.exportSVG(string.Join(" ", w.Skip(1)));
				output.WriteLine(Api._t("Graph exported succesfully"));
				output.WriteLine(Api._t("The file has been saved here") + ": " + path);
				break;
			default:
				// The family name is matched without regard to case; the two optional numbers
				// default to 0.
				if (!Enum.TryParse(w[0], true, out kind)) throw new ArgumentException("unknown command");
				algorithm_chosen = false;
				scene.BuildSpecialGraph(kind, w.Length > 1 ? int.Parse(w[1]) : 0, w.Length > 2 ? int.Parse(w[2]) : 0);
				output.WriteLine(SpecialGraph.getName(kind) + ": " + Api._t("Nodes: ") + Api.getAllNodes().length + ", " + Api._t("Edges: ") + Api.getAllEdges().length);
				break;
		}
	}

	/// <summary>
	/// The refusal's key as Localizer.cs holds it, read from Localizer's own table (the key ends with
	/// the full product's name).
	/// </summary>
	static string lockedKey()
	{
		// Swaps in an empty table while createSpanish fills it, then puts the shown table back, so
		// the current language is untouched.
		Hashtable shown = Localizer.d;
		Localizer.d = new Hashtable();
		Localizer.createSpanish();
		string key = Localizer.d.Keys.Cast<string>().First(k => k.StartsWith("This algorithm is available in the full version"));
		Localizer.d = shown;
		return key;
	}

	void selectAlgorithm(string[] w)
	{
		Algorithm algorithm = scene.algorithm;
		Main main = scene.main;
		// An unknown name throws ArgumentException, which Run reports.
		algorithms chosen = (algorithms)Enum.Parse(typeof(algorithms), w[1], true);
		algorithms previous = algorithm.selected_algorithm;
		// The choice is set first because isUnlocked checks selected_algorithm, and it is restored
		// when locked so that a refusal changes nothing.
		algorithm.selected_algorithm = chosen;
		if (!algorithm.isUnlocked())
		{
			algorithm.selected_algorithm = previous;
			output.WriteLine(Api._t(lockedKey()));
			return;
		}
		if (Api.getAllNodes().length == 0)
		{
			output.WriteLine(Api._t("You must create a graph to run this algorithm"));
			return;
		}
		algorithm.rewind();
		algorithm_chosen = true;
		// After rewind, the whole log counts as unprinted, so printLog prints all of it.
		printed_log.Clear();
		// A node is taken only when the algorithm needs it and the word is given; otherwise ready
		// prompts for it.
		if (main.algorithm_needs_start_node && w.Length > 2)
			main.algorithm_start_node = node(w[2]);
		if (main.algorithm_needs_end_node && w.Length > 3)
			main.algorithm_end_node = node(w[3]);
		printLog();
		ready();
	}

	/// <summary>False, with the screen's prompt, while a start or end node is still to be chosen.</summary>
	bool ready()
	{
		Main main = scene.main;
		if (!algorithm_chosen)
			output.WriteLine(Api._t("Select an algorithm"));
		else if (main.algorithm_needs_start_node && !main.algorithm_start_node)
			output.WriteLine(Api._t("Select the start node"));
		else if (main.algorithm_needs_end_node && !main.algorithm_end_node)
			output.WriteLine(Api._t("Select the end node"));
		else
			return true;
		return false;
	}

	/// <summary>
	/// Prints the log lines not printed yet and returns them. A full log drops its oldest entries, so
	/// the lines printed last are found where they now stand and what follows them is new.
	/// </summary>
	System.Collections.Generic.List<string> printLog()
	{
		// Overlap search. Example: 5 entries printed, and the log has since dropped one and gained
		// one, still 5 long. With dropped 0, printed[1] is not log[0]; with dropped 1,
		// printed[1..4] match log[0..3], so only log[4] prints. With no overlap, dropped reaches
		// the count and every entry prints.
		int dropped = Math.Max(0, printed_log.Count - Algorithm.log.length);
		while (dropped < printed_log.Count && !Enumerable.Range(dropped, printed_log.Count - dropped).All(i => ReferenceEquals(printed_log[i], Algorithm.log[i - dropped])))
			dropped++;
		var lines = new System.Collections.Generic.List<string>();
		for (int i = printed_log.Count - dropped; i < Algorithm.log.length; i++)
			lines.Add("" + Algorithm.log[i]);
		printed_log = Algorithm.log.Cast<object>().ToList();
		lines.ForEach(output.WriteLine);
		return lines;
	}

	bool step()
	{
		if (!ready()) return false;
		scene.Step();
		// The step's message is echoed with "> " only when it is not already one of the new log
		// lines.
		if (!printLog().Contains(Algorithm.message))
			output.WriteLine("> " + Algorithm.message);
		return true;
	}

	void stats()
	{
		Main main = scene.main;
		output.WriteLine(Api._t("Graph type: ") + Api.getGraphType(main.settings_directed, main.settings_edge_weights));
		output.WriteLine(Api._t("Nodes: ") + Api.getAllNodes().length);
		output.WriteLine(Api._t("Edges: ") + Api.getAllEdges().length);
		output.WriteLine(Api._t("Connected components: ") + Api.numConnectedComponents());
		output.WriteLine(Api._t("Eulerian graph: ") + Api.yesNo(Api.isEulerian()));
		output.WriteLine(Api._t("Semi-Eulerian graph: ") + Api.yesNo(Api.isSemiEulerian()));
		output.WriteLine(Api._t("Degrees: ") + Api.getGraphDegrees(main.settings_directed));
		output.WriteLine(Api._t("Adjacency list: ") + "\n" + Api.getAdjacencyList().TrimEnd('\n'));
	}

	static string shownText(GameObject owner, string child)
	{
		Transform t = owner.transform.Find(child);
		// Null when the child's renderer is off, so hidden custom and degree labels are left out
		// of show.
		return t.GetComponent<Renderer>().enabled ? ((TextMesh)t.GetComponent(typeof(TextMesh))).text : null;
	}

	void show()
	{
		foreach (GameObject n in Api.getAllNodes())
		{
			Node attr = (Node)n.GetComponent("Node");
			output.WriteLine("node " + n.name + " \"" + Api.getNodeLabel(n) + "\" at " + n.transform.position + " fill " + Api.rgb255(scene.main.getNodeColor(n))
				+ (attr.selected ? " selected" : "") + (shownText(n, "custom_label") != null ? " [" + shownText(n, "custom_label") + "]" : "")
				+ (shownText(n, "degree_label") != null ? " degree " + shownText(n, "degree_label") : ""));
		}
		foreach (GameObject e in Api.getAllEdges())
		{
			Edge attr = (Edge)e.GetComponent("Edge");
			output.WriteLine("edge " + Api.getNodeLabel(attr.origin) + (attr.directed ? "->" : "-") + Api.getNodeLabel(attr.end) + " weight " + attr.weight
				+ (attr.label != "" ? " label \"" + attr.label + "\"" : "") + " line " + Api.rgb255(attr.line.color) + (attr.selected ? " selected" : "")
				+ " points " + attr.line.points3.Length);
		}
	}

	void save(string name)
	{
		FileManager files = scene.file_manager;
		// A name already saved is refused with the app's message, and the old file is kept.
		if (files.getFidFromFilename(name) != -1)
		{
			output.WriteLine(Api._t("The graph") + " " + name + " " + Api._t("already exists, please choose another name"));
			return;
		}
		files.save("" + files.getFid(), name, scene.main.serializeGraph());
		output.WriteLine(Api._t("Graph saved succesfully."));
	}
}
