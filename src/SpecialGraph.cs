/*
 * Builds named graphs in the scene in one of two ways: by placing nodes and edges in code, or by
 * loading fixed layouts. The complete, cycle, wheel, star, bipartite and grid builders are
 * coroutines. Each waits for the end of the frame, places nodes through main.createNode, then
 * reads them back by position in Api's node list and joins them with main.createEdge, yielding
 * between steps so the build spreads over several frames. Petersen, Herschel, Grötzsch and the
 * five Platonic solids are instead embedded XML documents handed to main.unserializeGraph. Every
 * builder works through the Main reference that Start caches, so Start must have run before any of
 * them is called. getName supplies the translated display label for a graphs value.
 */
using System;
using UnityScript.Lang;
using System.Collections.Generic;
using Vectrosity;
using Object = UnityEngine.Object;
using Math = System.Math;
using UnityEngine;
using System.Collections;

[Serializable]
public class SpecialGraph : MonoBehaviour
{		
	/// <summary>
	/// Main component found on the main camera and cached in Start; every builder calls through it,
	/// so it stays null until Start has run.
	/// </summary>
	private Main main;
	
	/// <summary>
	/// Wraps Localizer.t; concatenating string.Empty turns a null translation into an empty string,
	/// because C# string concatenation treats null as empty.
	/// </summary>
	public static	 string _t(string text)
	{
		return Localizer.t(text) + string.Empty;
	}
	
	public virtual void  Start()
	{
		// Found by its type name on the object Camera.main returns; if no such component is there,
		// main stays null.
		main = (Main)Camera.main.GetComponent("Main");
	}
	
	public virtual void  Update()
	{
	}
	
	/// <summary>
	/// Maps a graphs value to its translated label through _t; any value without a branch here gets
	/// an empty string back.
	/// </summary>
	public static	 string getName(graphs graph)
	{
		string name = string.Empty;
		
		if (graph == graphs.Complete)
		{
			name = _t("Complete");
		}						
		else if (graph == graphs.Cycle)
		{
			name = _t("Cycle");
		}			
		else if (graph == graphs.Wheel)
		{
			name = _t("Wheel");
		}			
		else if (graph == graphs.Petersen)
		{
			name = _t("Petersen");
		}			
		else if (graph == graphs.Herschel)
		{
			name = _t("Herschel");
		}			
		else if (graph == graphs.Bipartite)
		{
			name = _t("Bipartite");
		}			
		else if (graph == graphs.Star)
		{
			name = _t("Star");
		}			
		else if (graph == graphs.Grotzsch)
		{
			// The umlaut spelling is the lookup key passed to the localizer, so translation
			// entries must use "Grötzsch" exactly.
			name = _t("Grötzsch");
		}			
		else if (graph == graphs.Platonic)
		{
			name = _t("Platonic");
		}			
		else if (graph == graphs.Grid)
		{
			name = _t("Grid");
		}			
		else
		{
			name = string.Empty;
		}			
		
		
		return name;
	}
	
	/// <summary>
	/// Places graph_number_nodes nodes with consecutive ids starting at first_node_id, using each
	/// id as both name and label. Twice as many positions as nodes are computed and only every
	/// second one gets a node, so 5 nodes use 10 positions and land on indices 0, 2, 4, 6 and 8.
	/// </summary>
	private	 void createNodesCircle(int graph_number_nodes, int first_node_id)
	{
		VectorLine circle = null;
		
		// Doubling keeps num_points even, which the step-by-two loop below relies on to visit
		// exactly graph_number_nodes positions.
		int num_points = graph_number_nodes * 2;
		Vector3[] points = null;
		
		// Circle radius in world units; the circle is centred on (0, 1, 0), the same spot where
		// createWheel and createStar put their hub.
		int radius = 10;
		
		// A single node needs no circle: num_points is 2, so the loop runs only for i = 0 and
		// reads points[0], the origin.
		if (graph_number_nodes == 1)
		{
			points = new Vector3[1];
			points[0] = new Vector3(0, 0, 0);
		}				
		else if (graph_number_nodes == 2)
		{
			// Two nodes: num_points is 4, so the loop reads points[0] and points[2], placing nodes
			// at x = -5 and x = 5; points[1] is never read.
			points = new Vector3[3];
			points[0] = new Vector3(-5, 0, 0);
			points[1] = new Vector3(0, 0, 0);
			points[2] = new Vector3(5, 0, 0);
		}
		else
		{
			
			if (num_points % 2 != 0)
			{
				num_points++;
			}
			
			points = new Vector3[num_points];
			// The VectorLine only fills the points array with circle positions. The loop below
			// reads positions from the array, not from the line, so the line is destroyed at once.
			circle = new VectorLine("Circle", points, (Material)null, 1);
			// Fills points with positions on a circle of radius 10 around (0, 1, 0).
			circle.MakeCircle(new Vector3(0, 1, 0), radius);
			VectorLine.Destroy(ref circle);
		}

		int nodeID = first_node_id;
		// Steps by two to take every second position, while the id rises by one per node; with
		// first_node_id 2 and three nodes the ids are 2, 3 and 4.
		for (int i = 0; i < num_points; i += 2)
		{
			main.createNode(nodeID + string.Empty, points[i], nodeID + string.Empty);
			nodeID++;

		}
	}
	
	/// <summary>
	/// Complete graph: n nodes on the circle, then every pair joined. The outer loop yields once
	/// per origin node, so the edge work spans n frames. Each pair is visited once in each
	/// direction, and edges are made only where edgeExists reports none.
	/// </summary>
	public virtual IEnumerator createComplete(int graph_number_nodes)
	{
		// This first yield defers all work to the end of the frame, so nothing is created in the
		// frame in which the coroutine starts.
		yield return new WaitForEndOfFrame();
		createNodesCircle(graph_number_nodes, 1);
		
		UnityScript.Lang.Array nodes = Api.getAllNodes();
		
		// With 4 nodes, 12 ordered pairs are tried. An edge is created only where origin and end
		// differ and edgeExists finds no edge between them yet.
		foreach (GameObject origin in nodes)
		{
			foreach (GameObject end in nodes)
			{
                if ((origin != end) && (!Api.edgeExists(origin, end)))
				{
					main.createEdge(origin, end, 1, string.Empty, false);
				}
			}						
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForEndOfFrame();
		
		// Cleared only after the last edge frame, so the flag stays set for the whole build.
		main.showLoading = false;
	}
	
	/// <summary>
	/// Cycle: n nodes on the circle, joined in index order and closed back to index 0, with one
	/// frame yield per consecutive edge. With fewer than two nodes no edge is made, but the loading
	/// flag is still cleared.
	/// </summary>
	public virtual IEnumerator createCycle(int graph_number_nodes)
	{
		yield return new WaitForEndOfFrame();
		createNodesCircle(graph_number_nodes, 1);
		
		var nodes = Api.getAllNodes();
		
		
		if (nodes.length >= 2)
		{
			// Trace with 4 nodes: i = 1 gives 0-1, i = 2 gives 1-2, and i = 3 gives 2-3 plus the
			// closing edge 3-0, four edges in all.
			int i = 1;
			while (i < nodes.length)
			{
				
				// Ring neighbours are taken as adjacent indices in Api's node order, so the ring
				// follows the order in which that list returns the placed nodes.
				object origin = Api.getNodeByIndex(i - 1);
				object end = Api.getNodeByIndex(i);

                main.createEdge((GameObject)origin, (GameObject)end, 1, string.Empty, true);
				
				// The closing edge is added in the same pass as the final consecutive edge, so the
				// ring is finished before the last yield. Two nodes are already joined by the one
				// edge, so the ring is only closed with three or more.
				if (i == nodes.length - 1 && nodes.length > 2)
				{
					var first = Api.getNodeByIndex(0);
                    main.createEdge((GameObject)end, (GameObject)first, 1, string.Empty, true);
					
				}
				
				yield return new WaitForEndOfFrame();
			i ++;
			}
		}
		yield return new WaitForEndOfFrame();
		
		main.showLoading = false;
	}
	
	/// <summary>
	/// Wheel: hub node "1" at the circle centre, then n-1 rim nodes with ids 2 to n at indices 1 to
	/// n-1. The rim is joined into a ring only when there are at least three rim nodes
	/// (nodes.length &gt;= 4). Spokes are added afterwards with no yield between them, so they all
	/// appear in one frame.
	/// </summary>
	public virtual IEnumerator createWheel(int graph_number_nodes)
	{
		yield return new WaitForEndOfFrame();
		main.createNode("1", new Vector3(0, 1, 0), "1");
		createNodesCircle(graph_number_nodes - 1, 2);
		
		var nodes = Api.getAllNodes();
		
		
		if (nodes.length >= 4)
		{
			// Starts at 2 because index 0 is the hub, so the first rim edge runs from index 1 to
			// index 2.
			int i = 2;
			while (i < nodes.length)
			{
				
				object origin = Api.getNodeByIndex(i - 1);
				object end = Api.getNodeByIndex(i);

                main.createEdge((GameObject)origin, (GameObject)end, 1, string.Empty, true);
				
				// With n = 5, rim indices 1 to 4 give edges 1-2, 2-3 and 3-4, and on i = 4 the
				// closing edge 4-1.
				if (i == nodes.length - 1)
				{
					// Index 1, not 0, is the first rim node; closing to index 0 would produce a
					// second edge to the hub.
					var first = Api.getNodeByIndex(1);
                    main.createEdge((GameObject)end, (GameObject)first, 1, string.Empty, true);
					
				}
				
				yield return new WaitForEndOfFrame();
			i ++;
			}
		}
		
        // The spokes run whatever the result of the rim check, so a wheel with only one or two rim
        // nodes still gets hub edges but no ring.
        object hub = Api.getNodeByIndex(0);
		int j = 1;
		while (j < nodes.length)
		{
			object end = Api.getNodeByIndex(j);

            main.createEdge((GameObject)hub, (GameObject)end, 1f, string.Empty, true);
			
		j ++;
		}
		
		
		yield return new WaitForEndOfFrame();
		
		main.showLoading = false;
	}
	
	/// <summary>
	/// Star: the same layout as the wheel, with hub "1" at the circle centre and n-1 leaves with
	/// ids 2 to n on the circle. Only the spokes are drawn, each in its own frame.
	/// </summary>
	public virtual IEnumerator createStar(int graph_number_nodes)
	{
		yield return new WaitForEndOfFrame();
		main.createNode("1", new Vector3(0, 1, 0), "1");
		createNodesCircle(graph_number_nodes - 1, 2);
	
		var nodes = Api.getAllNodes();
		
		
		object hub = Api.getNodeByIndex(0);
		int i = 1;
		while (i < nodes.length)
		{
			// Indices from 1 upward are the leaves, because the hub was created first and sits at
			// index 0.
			object end = Api.getNodeByIndex(i);

            main.createEdge((GameObject)hub, (GameObject)end, 1f, string.Empty, true);
			
			yield return new WaitForEndOfFrame();
		i ++;
		}
		yield return new WaitForEndOfFrame();
		
		main.showLoading = false;
	}
		
	/// <summary>
	/// Loads a fixed layout of ten nodes and fifteen edges: the outer five-cycle 1-2-3-4-5, the
	/// inner pentagram on 6 to 10, and the spokes 1-6, 2-7, 3-8, 4-9, 5-10.
	/// </summary>
	public virtual void  createPetersen()
	{
		string petersen = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><graph use_weights = \"no\" directed = \"no\" zoom = \"16\"><nodes last_node_id=\"10\"><node name=\"1\" label=\"1\" x=\"-0.7782546\" y=\"11.78827\" z=\"0\" scale=\"1\"></node><node name=\"2\" label=\"2\" x=\"9.522176\" y=\"3.776824\" z=\"0\" scale=\"1\"></node><node name=\"3\" label=\"3\" x=\"5.630901\" y=\"-8.171674\" z=\"0\" scale=\"1\"></node><node name=\"4\" label=\"4\" x=\"-7.324749\" y=\"-8.171674\" z=\"0\" scale=\"1\"></node><node name=\"5\" label=\"5\" x=\"-11.07868\" y=\"3.776824\" z=\"0\" scale=\"1\"></node><node name=\"6\" label=\"6\" x=\"-0.7782547\" y=\"5.882689\" z=\"0\" scale=\"1\"></node><node name=\"7\" label=\"7\" x=\"4.39485\" y=\"2.311874\" z=\"0\" scale=\"1\"></node><node name=\"8\" label=\"8\" x=\"2.472103\" y=\"-3.914163\" z=\"0\" scale=\"1\"></node><node name=\"9\" label=\"9\" x=\"-4.028613\" y=\"-3.914163\" z=\"0\" scale=\"1\"></node><node name=\"10\" label=\"10\" x=\"-5.676681\" y=\"2.311874\" z=\"0\" scale=\"1\"></node></nodes><edges><edge origin=\"1\" end=\"6\" weight=\"1\"></edge><edge origin=\"1\" end=\"2\" weight=\"1\"></edge><edge origin=\"2\" end=\"3\" weight=\"1\"></edge><edge origin=\"3\" end=\"4\" weight=\"1\"></edge><edge origin=\"4\" end=\"5\" weight=\"1\"></edge><edge origin=\"5\" end=\"1\" weight=\"1\"></edge><edge origin=\"6\" end=\"9\" weight=\"1\"></edge><edge origin=\"8\" end=\"6\" weight=\"1\"></edge><edge origin=\"10\" end=\"7\" weight=\"1\"></edge><edge origin=\"10\" end=\"8\" weight=\"1\"></edge><edge origin=\"7\" end=\"9\" weight=\"1\"></edge><edge origin=\"9\" end=\"4\" weight=\"1\"></edge><edge origin=\"8\" end=\"3\" weight=\"1\"></edge><edge origin=\"7\" end=\"2\" weight=\"1\"></edge><edge origin=\"10\" end=\"5\" weight=\"1\"></edge></edges></graph>";
		
		// StartCoroutine runs unserializeGraph up to its first yield and then returns, so the flag
		// below is cleared at that point and not when loading has finished.
		StartCoroutine(main.unserializeGraph(petersen));
		
		main.showLoading = false;
	}
	
	/// <summary>
	/// Loads a fixed layout of eleven nodes and eighteen edges with hand-placed coordinates, in the
	/// same way as createPetersen.
	/// </summary>
	public virtual void  createHerschel()
	{
		string herschel = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><graph use_weights = \"no\" directed = \"no\" zoom = \"16\"><nodes last_node_id=\"0\"><node name=\"1\" label=\"1\" x=\"-0.316681\" y=\"2.42098\" z=\"0\" scale=\"1\"></node><node name=\"2\" label=\"2\" x=\"-3.364052\" y=\"5.574244\" z=\"0\" scale=\"1\"></node><node name=\"3\" label=\"3\" x=\"-7.175757\" y=\"2.434912\" z=\"0\" scale=\"1\"></node><node name=\"4\" label=\"4\" x=\"-3.364649\" y=\"-1.427348\" z=\"0\" scale=\"1\"></node><node name=\"5\" label=\"5\" x=\"2.532843\" y=\"5.727308\" z=\"0\" scale=\"1\"></node><node name=\"6\" label=\"6\" x=\"6.081604\" y=\"2.429138\" z=\"0\" scale=\"1\"></node><node name=\"7\" label=\"7\" x=\"2.532641\" y=\"-1.474325\" z=\"0\" scale=\"1\"></node><node name=\"8\" label=\"8\" x=\"-0.3091164\" y=\"11.58559\" z=\"0\" scale=\"1\"></node><node name=\"9\" label=\"9\" x=\"-0.3286229\" y=\"-6.832803\" z=\"0\" scale=\"1\"></node><node name=\"10\" label=\"10\" x=\"-15.15684\" y=\"2.456606\" z=\"0\" scale=\"1\"></node><node name=\"11\" label=\"11\" x=\"14.04756\" y=\"2.433321\" z=\"0\" scale=\"1\"></node></nodes><edges><edge origin=\"10\" end=\"3\" weight=\"1\"></edge><edge origin=\"3\" end=\"2\" weight=\"1\"></edge><edge origin=\"2\" end=\"1\" weight=\"1\"></edge><edge origin=\"1\" end=\"4\" weight=\"1\"></edge><edge origin=\"4\" end=\"3\" weight=\"1\"></edge><edge origin=\"4\" end=\"9\" weight=\"1\"></edge><edge origin=\"9\" end=\"7\" weight=\"1\"></edge><edge origin=\"7\" end=\"1\" weight=\"1\"></edge><edge origin=\"1\" end=\"5\" weight=\"1\"></edge><edge origin=\"5\" end=\"8\" weight=\"1\"></edge><edge origin=\"8\" end=\"2\" weight=\"1\"></edge><edge origin=\"6\" end=\"5\" weight=\"1\"></edge><edge origin=\"6\" end=\"7\" weight=\"1\"></edge><edge origin=\"6\" end=\"11\" weight=\"1\"></edge><edge origin=\"11\" end=\"8\" weight=\"1\"></edge><edge origin=\"11\" end=\"9\" weight=\"1\"></edge><edge origin=\"9\" end=\"10\" weight=\"1\"></edge><edge origin=\"10\" end=\"8\" weight=\"1\"></edge></edges></graph>";
		StartCoroutine(main.unserializeGraph(herschel));
		
		main.showLoading = false;
	}
	
	/// <summary>
	/// Loads a fixed layout of eleven nodes and twenty edges. Node 1 sits near the centre, joined
	/// to nodes 2 to 6, and nodes 7, 9, 10, 11 and 8 form the outer five-cycle.
	/// </summary>
	public virtual void  createGrotzsch()
	{
		string grotzsch = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><graph use_weights = \"no\" directed = \"no\" grid = \"no\" zoom = \"16\"><nodes last_node_id=\"11\"><node name=\"1\" label=\"1\" x=\"0.2957486\" y=\"1.123845\" z=\"0\" scale=\"1\"></node><node name=\"2\" label=\"2\" x=\"0.2957486\" y=\"7.225507\" z=\"0\" scale=\"1\"></node><node name=\"3\" label=\"3\" x=\"6.05915\" y=\"2.526802\" z=\"0\" scale=\"1\"></node><node name=\"4\" label=\"4\" x=\"-5.881701\" y=\"2.231054\" z=\"0\" scale=\"1\"></node><node name=\"5\" label=\"5\" x=\"-3.693161\" y=\"-4.757856\" z=\"0\" scale=\"1\"></node><node name=\"6\" label=\"6\" x=\"3.81146\" y=\"-4.580407\" z=\"0\" scale=\"1\"></node><node name=\"7\" label=\"7\" x=\"0.2957486\" y=\"12.35489\" z=\"0\" scale=\"1\"></node><node name=\"8\" label=\"8\" x=\"11.17191\" y=\"3.219963\" z=\"0\" scale=\"1\"></node><node name=\"9\" label=\"9\" x=\"-11.34935\" y=\"3.101663\" z=\"0\" scale=\"1\"></node><node name=\"10\" label=\"10\" x=\"-6.456562\" y=\"-8.94085\" z=\"0\" scale=\"1\"></node><node name=\"11\" label=\"11\" x=\"6.515712\" y=\"-8.94085\" z=\"0\" scale=\"1\"></node></nodes><edges><edge origin=\"1\" end=\"5\" weight=\"1\"></edge><edge origin=\"1\" end=\"2\" weight=\"1\"></edge><edge origin=\"1\" end=\"3\" weight=\"1\"></edge><edge origin=\"1\" end=\"6\" weight=\"1\"></edge><edge origin=\"7\" end=\"9\" weight=\"1\"></edge><edge origin=\"9\" end=\"10\" weight=\"1\"></edge><edge origin=\"10\" end=\"11\" weight=\"1\"></edge><edge origin=\"11\" end=\"8\" weight=\"1\"></edge><edge origin=\"8\" end=\"7\" weight=\"1\"></edge><edge origin=\"2\" end=\"9\" weight=\"1\"></edge><edge origin=\"2\" end=\"8\" weight=\"1\"></edge><edge origin=\"5\" end=\"11\" weight=\"1\"></edge><edge origin=\"6\" end=\"10\" weight=\"1\"></edge><edge origin=\"4\" end=\"10\" weight=\"1\"></edge><edge origin=\"3\" end=\"11\" weight=\"1\"></edge><edge origin=\"5\" end=\"9\" weight=\"1\"></edge><edge origin=\"6\" end=\"8\" weight=\"1\"></edge><edge origin=\"4\" end=\"7\" weight=\"1\"></edge><edge origin=\"7\" end=\"3\" weight=\"1\"></edge><edge origin=\"4\" end=\"1\" weight=\"1\"></edge></edges></graph>";
		
		StartCoroutine(main.unserializeGraph(grotzsch));
		main.showLoading = false;
	}
	
	/// <summary>
	/// Complete bipartite graph: nodes1 nodes in a row at y = 5 with ids 1 to nodes1, then nodes2
	/// nodes at y = -5 that continue the ids. Both rows are spaced 4 units apart and centred on x =
	/// 0. Every top node is then joined to every bottom node, one frame per edge created, and each
	/// node placed also takes a frame.
	/// </summary>
	public virtual IEnumerator createBipartite(int nodes1, int nodes2)
	{
		yield return new WaitForEndOfFrame();
		int last_node_id = 1;
		int radius = 4;
		
		// The first x is minus half the row width. For 3 nodes (3 - 1) * 4 / 2 = 4, so x runs -4,
		// 0, 4. The product is always even, so the integer division loses nothing.
		int cursorx = 0 - ((nodes1 - 1) * radius / 2);
		int cursory = 5;
		
		int i = 0;
		while (i < nodes1)
		{
			
			main.createNode(string.Empty + last_node_id, new Vector3(cursorx, cursory, 0), string.Empty + last_node_id);
			
			cursorx += radius;
			last_node_id ++;
			
			
			yield return new WaitForEndOfFrame();
		i ++;
		}
		
		// Restarts x for the second row, centred on its own count, so rows of different lengths
		// both sit centred under x = 0.
		cursorx = 0 - ((nodes2 - 1) * radius / 2);
		cursory = -5;
		
		int j = 0;
		while (j < nodes2)
		{
			
			main.createNode(string.Empty + last_node_id, new Vector3(cursorx, cursory, 0), string.Empty + last_node_id);
			
			cursorx += radius;
			last_node_id ++;
			
			
			yield return new WaitForEndOfFrame();
		j ++;
		}
		
		// The top row takes indices 0 to nodes1-1 and the bottom row nodes1 to nodes1+nodes2-1, in
		// creation order; 2 and 3 nodes give 2 × 3 = 6 edges.
		i = 0;
		while (i < nodes1)
		{
			object origin = Api.getNodeByIndex(i);
			
			j = nodes1;
			while (j < (nodes1 + nodes2))
			{
				object end = Api.getNodeByIndex(j);
				
                if (!Equals(origin, end))
                {
                    if (!Api.edgeExists((GameObject)origin, (GameObject)end))
                    {
                        main.createEdge((GameObject)origin, (GameObject)end, 1f, string.Empty, false);
                        yield return new WaitForEndOfFrame();

                    }
                }
			j += 1;
			}
		
		i += 1;
		}
		
		yield return new WaitForEndOfFrame();
		
		main.showLoading = false;
	}
	
	/// <summary>
	/// num picks the solid: 1 tetrahedron, 2 octahedron, 3 cube, 4 icosahedron, 5 dodecahedron;
	/// note that 2 and 3 do not follow vertex count. All five XML strings are built on every call,
	/// whatever num is. For 1 to 5 this method leaves the loading flag untouched; any other value
	/// loads nothing and only clears the flag.
	/// </summary>
	public virtual void createPlatonic(int num)
	{
		
		// Four nodes and six edges: node 1 sits inside the triangle 2-3-4 and is joined to all
		// three corners.
		string tetra = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><graph use_weights = \"no\" directed = \"no\" grid = \"no\" zoom = \"16\"><nodes last_node_id=\"0\"><node name=\"1\" label=\"1\" x=\"0\" y=\"1\" z=\"0\" scale=\"1\"></node><node name=\"2\" label=\"2\" x=\"10\" y=\"1\" z=\"0\" scale=\"1\"></node><node name=\"3\" label=\"3\" x=\"-5\" y=\"-7.660254\" z=\"0\" scale=\"1\"></node><node name=\"4\" label=\"4\" x=\"-4.999999\" y=\"9.660254\" z=\"0\" scale=\"1\"></node></nodes><edges><edge origin=\"2\" end=\"3\" weight=\"1\"></edge><edge origin=\"3\" end=\"4\" weight=\"1\"></edge><edge origin=\"4\" end=\"2\" weight=\"1\"></edge><edge origin=\"1\" end=\"2\" weight=\"1\"></edge><edge origin=\"1\" end=\"3\" weight=\"1\"></edge><edge origin=\"1\" end=\"4\" weight=\"1\"></edge></edges></graph>";
		
		// Eight nodes and twelve edges: an outer square 1-2-3-4, an inner square 5-6-8-7, and one
		// edge from each outer corner to the inner one nearest it.
		string cube = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><graph use_weights = \"no\" directed = \"no\" grid = \"no\" zoom = \"16\"><nodes last_node_id=\"8\"><node name=\"1\" label=\"1\" x=\"-9\" y=\"9\" z=\"0\" scale=\"1\"></node><node name=\"2\" label=\"2\" x=\"9\" y=\"9\" z=\"0\" scale=\"1\"></node><node name=\"3\" label=\"3\" x=\"9\" y=\"-9\" z=\"0\" scale=\"1\"></node><node name=\"4\" label=\"4\" x=\"-9\" y=\"-9\" z=\"0\" scale=\"1\"></node><node name=\"5\" label=\"5\" x=\"-3\" y=\"3\" z=\"0\" scale=\"1\"></node><node name=\"6\" label=\"6\" x=\"3\" y=\"3\" z=\"0\" scale=\"1\"></node><node name=\"7\" label=\"7\" x=\"-3\" y=\"-3\" z=\"0\" scale=\"1\"></node><node name=\"8\" label=\"8\" x=\"3\" y=\"-3\" z=\"0\" scale=\"1\"></node></nodes><edges><edge origin=\"1\" end=\"2\" weight=\"1\"></edge><edge origin=\"2\" end=\"3\" weight=\"1\"></edge><edge origin=\"3\" end=\"4\" weight=\"1\"></edge><edge origin=\"4\" end=\"1\" weight=\"1\"></edge><edge origin=\"5\" end=\"6\" weight=\"1\"></edge><edge origin=\"6\" end=\"8\" weight=\"1\"></edge><edge origin=\"8\" end=\"7\" weight=\"1\"></edge><edge origin=\"7\" end=\"5\" weight=\"1\"></edge><edge origin=\"1\" end=\"5\" weight=\"1\"></edge><edge origin=\"2\" end=\"6\" weight=\"1\"></edge><edge origin=\"4\" end=\"7\" weight=\"1\"></edge><edge origin=\"3\" end=\"8\" weight=\"1\"></edge></edges></graph>";
		
		// Six nodes and twelve edges, each node having degree four.
		string octa = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><graph use_weights = \"no\" directed = \"no\" grid = \"no\" zoom = \"16\"><nodes last_node_id=\"6\"><node name=\"1\" label=\"1\" x=\"-9\" y=\"0\" z=\"0\" scale=\"1\"></node><node name=\"2\" label=\"2\" x=\"-3\" y=\"3\" z=\"0\" scale=\"1\"></node><node name=\"3\" label=\"3\" x=\"-3\" y=\"-3\" z=\"0\" scale=\"1\"></node><node name=\"4\" label=\"4\" x=\"9\" y=\"0\" z=\"0\" scale=\"1\"></node><node name=\"5\" label=\"5\" x=\"-12\" y=\"9\" z=\"0\" scale=\"1\"></node><node name=\"6\" label=\"6\" x=\"-12\" y=\"-9\" z=\"0\" scale=\"1\"></node></nodes><edges><edge origin=\"6\" end=\"5\" weight=\"1\"></edge><edge origin=\"5\" end=\"1\" weight=\"1\"></edge><edge origin=\"1\" end=\"6\" weight=\"1\"></edge><edge origin=\"1\" end=\"2\" weight=\"1\"></edge><edge origin=\"2\" end=\"5\" weight=\"1\"></edge><edge origin=\"1\" end=\"3\" weight=\"1\"></edge><edge origin=\"3\" end=\"6\" weight=\"1\"></edge><edge origin=\"2\" end=\"3\" weight=\"1\"></edge><edge origin=\"2\" end=\"4\" weight=\"1\"></edge><edge origin=\"4\" end=\"3\" weight=\"1\"></edge><edge origin=\"5\" end=\"4\" weight=\"1\"></edge><edge origin=\"4\" end=\"6\" weight=\"1\"></edge></edges></graph>";
		
		// Twelve nodes and thirty edges, with the outer triangle 1-2-3 enclosing the rest.
		string icosa = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><graph use_weights = \"no\" directed = \"no\" grid = \"no\" zoom = \"16\"><nodes last_node_id=\"12\"><node name=\"1\" label=\"1\" x=\"0\" y=\"12\" z=\"0\" scale=\"1\"></node><node name=\"2\" label=\"2\" x=\"-18\" y=\"-9\" z=\"0\" scale=\"1\"></node><node name=\"3\" label=\"3\" x=\"18\" y=\"-9\" z=\"0\" scale=\"1\"></node><node name=\"4\" label=\"4\" x=\"0\" y=\"7.544093\" z=\"0\" scale=\"1\"></node><node name=\"5\" label=\"5\" x=\"-5.254576\" y=\"3\" z=\"0\" scale=\"1\"></node><node name=\"6\" label=\"6\" x=\"-1.828619\" y=\"3\" z=\"0\" scale=\"1\"></node><node name=\"7\" label=\"7\" x=\"1.988353\" y=\"2.946755\" z=\"0\" scale=\"1\"></node><node name=\"8\" label=\"8\" x=\"5.30782\" y=\"2.946755\" z=\"0\" scale=\"1\"></node><node name=\"9\" label=\"9\" x=\"0.05324458\" y=\"-1.171381\" z=\"0\" scale=\"1\"></node><node name=\"10\" label=\"10\" x=\"-5.946755\" y=\"-3\" z=\"0\" scale=\"1\"></node><node name=\"11\" label=\"11\" x=\"-0.05324459\" y=\"-6\" z=\"0\" scale=\"1\"></node><node name=\"12\" label=\"12\" x=\"6\" y=\"-3\" z=\"0\" scale=\"1\"></node></nodes><edges><edge origin=\"2\" end=\"3\" weight=\"1\"></edge><edge origin=\"1\" end=\"2\" weight=\"1\"></edge><edge origin=\"1\" end=\"3\" weight=\"1\"></edge><edge origin=\"1\" end=\"4\" weight=\"1\"></edge><edge origin=\"5\" end=\"1\" weight=\"1\"></edge><edge origin=\"1\" end=\"8\" weight=\"1\"></edge><edge origin=\"4\" end=\"5\" weight=\"1\"></edge><edge origin=\"6\" end=\"4\" weight=\"1\"></edge><edge origin=\"4\" end=\"7\" weight=\"1\"></edge><edge origin=\"4\" end=\"8\" weight=\"1\"></edge><edge origin=\"8\" end=\"7\" weight=\"1\"></edge><edge origin=\"7\" end=\"6\" weight=\"1\"></edge><edge origin=\"6\" end=\"5\" weight=\"1\"></edge><edge origin=\"5\" end=\"2\" weight=\"1\"></edge><edge origin=\"5\" end=\"10\" weight=\"1\"></edge><edge origin=\"10\" end=\"2\" weight=\"1\"></edge><edge origin=\"10\" end=\"11\" weight=\"1\"></edge><edge origin=\"11\" end=\"12\" weight=\"1\"></edge><edge origin=\"12\" end=\"3\" weight=\"1\"></edge><edge origin=\"3\" end=\"11\" weight=\"1\"></edge><edge origin=\"11\" end=\"2\" weight=\"1\"></edge><edge origin=\"9\" end=\"11\" weight=\"1\"></edge><edge origin=\"9\" end=\"10\" weight=\"1\"></edge><edge origin=\"9\" end=\"12\" weight=\"1\"></edge><edge origin=\"12\" end=\"8\" weight=\"1\"></edge><edge origin=\"10\" end=\"6\" weight=\"1\"></edge><edge origin=\"6\" end=\"9\" weight=\"1\"></edge><edge origin=\"9\" end=\"7\" weight=\"1\"></edge><edge origin=\"7\" end=\"12\" weight=\"1\"></edge><edge origin=\"8\" end=\"3\" weight=\"1\"></edge></edges></graph>";
		
		// Twenty nodes and thirty edges; this layout carries zoom 23.8 where the other four carry
		// 16.
		string dodeca = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><graph use_weights = \"no\" directed = \"no\" grid = \"no\" zoom = \"23.8\"><nodes last_node_id=\"20\"><node name=\"1\" label=\"1\" x=\"-0.7920131\" y=\"16.59268\" z=\"0\" scale=\"1\"></node><node name=\"2\" label=\"2\" x=\"15.44426\" y=\"4.712478\" z=\"0\" scale=\"1\"></node><node name=\"3\" label=\"3\" x=\"9.187352\" y=\"-14.29584\" z=\"0\" scale=\"1\"></node><node name=\"4\" label=\"4\" x=\"-11.00898\" y=\"-14.29584\" z=\"0\" scale=\"1\"></node><node name=\"5\" label=\"5\" x=\"-17.10748\" y=\"4.870881\" z=\"0\" scale=\"1\"></node><node name=\"6\" label=\"6\" x=\"-0.7920131\" y=\"10.73178\" z=\"0\" scale=\"1\"></node><node name=\"7\" label=\"7\" x=\"4.276871\" y=\"6.0589\" z=\"0\" scale=\"1\"></node><node name=\"8\" label=\"8\" x=\"1.346422\" y=\"2.41564\" z=\"0\" scale=\"1\"></node><node name=\"9\" label=\"9\" x=\"-3.168053\" y=\"2.336439\" z=\"0\" scale=\"1\"></node><node name=\"10\" label=\"10\" x=\"-5.623293\" y=\"6.217303\" z=\"0\" scale=\"1\"></node><node name=\"11\" label=\"11\" x=\"2.772047\" y=\"-1.544426\" z=\"0\" scale=\"1\"></node><node name=\"12\" label=\"12\" x=\"-0.7920133\" y=\"-4.316472\" z=\"0\" scale=\"1\"></node><node name=\"13\" label=\"13\" x=\"-4.039268\" y=\"-1.465225\" z=\"0\" scale=\"1\"></node><node name=\"14\" label=\"14\" x=\"-0.6336107\" y=\"-8.751746\" z=\"0\" scale=\"1\"></node><node name=\"15\" label=\"15\" x=\"10.29617\" y=\"2.890848\" z=\"0\" scale=\"1\"></node><node name=\"16\" label=\"16\" x=\"7.12812\" y=\"-3.049251\" z=\"0\" scale=\"1\"></node><node name=\"17\" label=\"17\" x=\"6.019301\" y=\"-9.464559\" z=\"0\" scale=\"1\"></node><node name=\"18\" label=\"18\" x=\"-7.365724\" y=\"-9.543759\" z=\"0\" scale=\"1\"></node><node name=\"19\" label=\"19\" x=\"-8.632945\" y=\"-2.811647\" z=\"0\" scale=\"1\"></node><node name=\"20\" label=\"20\" x=\"-11.40499\" y=\"3.049251\" z=\"0\" scale=\"1\"></node></nodes><edges><edge origin=\"1\" end=\"2\" weight=\"1\"></edge><edge origin=\"2\" end=\"3\" weight=\"1\"></edge><edge origin=\"3\" end=\"4\" weight=\"1\"></edge><edge origin=\"4\" end=\"5\" weight=\"1\"></edge><edge origin=\"5\" end=\"1\" weight=\"1\"></edge><edge origin=\"1\" end=\"6\" weight=\"1\"></edge><edge origin=\"6\" end=\"10\" weight=\"1\"></edge><edge origin=\"10\" end=\"20\" weight=\"1\"></edge><edge origin=\"20\" end=\"5\" weight=\"1\"></edge><edge origin=\"20\" end=\"19\" weight=\"1\"></edge><edge origin=\"19\" end=\"18\" weight=\"1\"></edge><edge origin=\"18\" end=\"4\" weight=\"1\"></edge><edge origin=\"18\" end=\"14\" weight=\"1\"></edge><edge origin=\"14\" end=\"17\" weight=\"1\"></edge><edge origin=\"17\" end=\"3\" weight=\"1\"></edge><edge origin=\"17\" end=\"16\" weight=\"1\"></edge><edge origin=\"16\" end=\"11\" weight=\"1\"></edge><edge origin=\"11\" end=\"12\" weight=\"1\"></edge><edge origin=\"12\" end=\"14\" weight=\"1\"></edge><edge origin=\"12\" end=\"13\" weight=\"1\"></edge><edge origin=\"13\" end=\"19\" weight=\"1\"></edge><edge origin=\"13\" end=\"9\" weight=\"1\"></edge><edge origin=\"9\" end=\"10\" weight=\"1\"></edge><edge origin=\"9\" end=\"8\" weight=\"1\"></edge><edge origin=\"8\" end=\"11\" weight=\"1\"></edge><edge origin=\"8\" end=\"7\" weight=\"1\"></edge><edge origin=\"7\" end=\"6\" weight=\"1\"></edge><edge origin=\"7\" end=\"15\" weight=\"1\"></edge><edge origin=\"15\" end=\"2\" weight=\"1\"></edge><edge origin=\"15\" end=\"16\" weight=\"1\"></edge></edges></graph>";
		
		if (num == 1)
		{
			StartCoroutine(main.unserializeGraph(tetra));
		}
		else if (num == 2)
		{
			StartCoroutine(main.unserializeGraph(octa));
		}
		else if (num == 3)
		{
			StartCoroutine(main.unserializeGraph(cube));
		}
		else if (num == 4)
		{
			StartCoroutine(main.unserializeGraph(icosa));
		}
		else if (num == 5)
		{
			StartCoroutine(main.unserializeGraph(dodeca));
		}
		else
		{
			main.showLoading = false;
		}
	}
	
	/// <summary>
	/// Grid of rows × cols nodes with ids 1 to rows*cols in row-major order, spaced 4 units apart
	/// and centred on the origin. Nodes are placed one row per frame. Each node is then linked only
	/// to its left and upper neighbours, so each grid edge is considered once.
	/// </summary>
	public virtual IEnumerator createGrid(int rows, int cols)
	{
		yield return new WaitForEndOfFrame();
		int last_node_id = 1;
		int radius = 4;
		
		int cursorx = 0 - ((cols - 1) * radius / 2);
		// With rows = 2 and cols = 3, x starts at -4 and y at 2, giving row 0 at (-4, 2), (0, 2),
		// (4, 2) and row 1 at y = -2.
		int cursory = 0 + ((rows - 1) * radius / 2);
		
		int i = 0;
		int j = 0;
		
		i = 0;
		while (i < rows)
		{
			
			j = 0;
			while (j < cols)
			{
				main.createNode(string.Empty + last_node_id, new Vector3(cursorx, cursory, 0), string.Empty + last_node_id);
				
				cursorx += radius;
				last_node_id++;
				
				j++;
			}
			
			// Moves x back to the start of a row and y down one spacing before the next row.
			cursorx = 0 - ((cols - 1) * radius / 2);
			cursory -= radius;
			
			yield return new WaitForEndOfFrame();
			
			i++;
		}
		
		int index = 0;
		i = 0;
		while (i < rows)
		{
			j = 0;
			while (j < cols)
			{
				// Row-major index: the node in row i, column j was the (i * cols + j)th created,
				// counting from zero. So index - 1 is its left neighbour and index - cols the one
				// above. A 2 × 3 grid gives 2 × 2 horizontal plus 3 vertical edges, 7 in all.
				index = i * cols + j;
				
				var origin = Api.getNodeByIndex(index);
				// Column 0 has no left neighbour; without this test index - 1 would point at the
				// last node of the previous row.
				if (j > 0)
				{
					var end_hor = Api.getNodeByIndex(index - 1);
                    if (!Equals(origin, end_hor))
                    {
                        // Api returns untyped objects, so each value is cast to GameObject
                        // before createEdge or edgeExists, which take GameObject.
                        if (!Api.edgeExists((GameObject)origin, (GameObject)end_hor))
                        {
                            main.createEdge((GameObject)origin, (GameObject)end_hor, 1f, string.Empty, false);
                            yield return new WaitForEndOfFrame();

                        }
                    }
				}
				
				// Row 0 has no upper neighbour, so index - cols would be negative there.
				if (i > 0)
				{
					var end_ver = Api.getNodeByIndex(index - cols);
                    if (!Equals(origin, end_ver))
                    {
                        if (!Api.edgeExists((GameObject)origin, (GameObject)end_ver))
                        {
                            main.createEdge((GameObject)origin, (GameObject)end_ver, 1f, string.Empty, false);
                            yield return new WaitForEndOfFrame();

                        }
                    }
				}
				
				j++;
			}
			
			// Besides the yield after each new edge, one more yield follows each finished row.
			yield return new WaitForEndOfFrame();
			
			i++;
		}
		
		yield return new WaitForEndOfFrame();
		
		main.showLoading = false;
	}
		
}
