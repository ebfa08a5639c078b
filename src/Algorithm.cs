/*
 * Runs graph algorithms one visible step at a time. rewind() clears all state and, from
 * selected_algorithm, tells Main which start/end nodes must be picked and sets the graph
 * properties init() must check. next() is a coroutine: on its first call it launches init() to
 * check those requirements and seed the working stacks, then each call performs one step,
 * highlighting nodes and edges through Main and Api and appending lines to a shared log. Bridges,
 * articulation points, Tarjan's components and Fleury's walk instead run their whole recursive
 * search inside init, queueing display commands in preAlgorithm that next() replays through
 * doPreproces up to each "next" marker. OnGUI redraws the log text whenever update_log is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Progress lives in instance fields that persist between next() calls, so each call can continue
/// where the last stopped. log and message are static and therefore shared by every instance of
/// this component.
/// </summary>
[System.Serializable]
public class Algorithm : MonoBehaviour {
    /// <summary>
    /// updateLog writes the whole log into textLog, sets scrollBar to 0 and resizes the text's
    /// RectTransform to its preferred height, so both must be assigned before the first OnGUI with
    /// update_log set.
    /// </summary>
    public Text textLog;
    public Scrollbar scrollBar;
    public int max_log_length = 500;
    public string algorithm_name;
    public Texture texture_log_background;
    /// <summary>
    /// Set by init when a requirement check fails, or by next when the algorithm reaches its
    /// result. While it is true next skips the algorithm switch entirely, so further calls change
    /// nothing until rewind clears it.
    /// </summary>
    public bool finished;
    /// <summary>
    /// Zero after rewind. The first next call sees 0, starts init and moves to 1, and every call
    /// adds one at the end. Several cases use step == 1 to run one-time setup on the first visible
    /// step, and some add an extra increment there so that setup cannot repeat.
    /// </summary>
    public int step;

    /// <summary>
    /// Read by rewind, init and next; after changing it, rewind must run before next so the
    /// requirement flags, start/end node needs and log header match the new choice.
    /// </summary>
    public algorithms selected_algorithm;

    Main main;

    /// <summary>
    /// Holds the incident or outgoing edge list fetched in the DFS, BFS and Dijkstra steps; it is
    /// typed as object, so each use casts it back to Array.
    /// </summary>
    object edges;
    /// <summary>
    /// False until init has finished seeding; next resets it whenever step is 0.
    /// </summary>
    bool inited;
    /// <summary>
    /// colorBold marks the current or chosen item, colorLight items already visited, colorGray
    /// background or finished items.
    /// </summary>
    Color colorBold = Color.red, colorLight = new Color(1f, 0.5f, 0.5f), colorGray = new Color(0.92f, 0.92f, 0.92f);
    /// <summary>
    /// Scratch component references reused by nearly every method, including helpers such as
    /// createsCycle and edgeIsSelected, so a value read before calling another method of this class
    /// must be fetched again after that call.
    /// </summary>
    Edge EdgeScript, EdgeScriptAux;
    Node NodeScript;
    /// <summary>
    /// node_stack's role depends on the algorithm: DFS stack (top is the last element), BFS queue
    /// (front is index 0), Dijkstra frontier, tree node list, nodes examined so far, or found
    /// articulation points. edge_stack collects tree, bridge or path edges; node_aux_stack records
    /// first-visit order, or the nodes labelled this round for Ford-Fulkerson; colors is the
    /// palette built by rewind.
    /// </summary>
    Array node_stack, edge_stack, node_aux_stack, colors, aux_stack;
    /// <summary>
    /// Highest 1-based palette position colorNode has tried so far. It is reported as the color
    /// count and serves as the bipartite test, where more than 2 ends the run.
    /// </summary>
    int colors_used;
    /// <summary>
    /// Components found so far by Connectivity and BFS_coloring, counting the one being explored;
    /// Connectivity also colors the current component with colors[components - 1].
    /// </summary>
    int components = 1;

    [System.NonSerialized]
    public static string message;

    public bool showLog;

    [System.NonSerialized]
    public static Array log;

    Vector2 scrollPositionLog = new Vector2(0,0);

    /// <summary>
    /// previous_current_node only keeps the 'Current node' line from repeating while the same node
    /// stays current. current_node survives between calls, which Dijkstra and A* rely on to carry
    /// the node chosen for settling into the following step.
    /// </summary>
    GameObject previous_current_node, current_node, current_edge;
    string graph_ready;

    /// <summary>
    /// Set after each state change so that the next OnGUI rebuilds the log text once; updateLog
    /// clears it.
    /// </summary>
    bool update_log;

    /// <summary>
    /// Per-node DFS arrays indexed like Api.getNodeIndex: parent index (-1 for a root), discovery
    /// time, the lowest discovery time reachable from the subtree through one non-tree edge, and a
    /// visited flag. time is the next discovery stamp to hand out.
    /// </summary>
    Array parent;
    int[] disc, low;
    bool[] visited;
    int time;

    /// <summary>
    /// Each entry is an Array holding the nodes of one strongly connected component, in the order
    /// they were popped.
    /// </summary>
    Array strongly_connected_components;

    /// <summary>
    /// Requirements set by rewind and checked by init in a fixed order; the first one the graph
    /// fails ends the run with its message.
    /// </summary>
    bool must_be_connected;
    bool must_be_directed, must_be_undirected;
    bool must_be_no_loops;
    bool must_be_tree;
    bool must_be_unweighted, must_be_weighted;
    bool must_be_eulerian_or_semieulerian;
    bool must_be_simple;

    /// <summary>
    /// Strongly connected components found so far, also used as the palette index of the component
    /// being colored.
    /// </summary>
    int strong_components;
    /// <summary>
    /// Comma-separated list of 'a-b' edges in the order doFleury takes them.
    /// </summary>
    string eulerian_path_cycle;

    /// <summary>
    /// Odd-degree nodes seen so far by the semi-Eulerian check.
    /// </summary>
    int odd_degrees;

    /// <summary>
    /// eccentricities holds one value per node, indexed like Api.getNodeIndex, for the tree center,
    /// radius, diameter and centroid cases. current_distance is the distance of the node on top of
    /// the DFS stack in the eccentricity walk.
    /// </summary>
    float[] eccentricities;
    float current_distance;

    // Ford-Fulkerson: the flow on each edge, indexed as Api.getAllEdges, and the flow sent so far.
    float[] flow;
    float max_flow;

    /// <summary>
    /// Localizes text through Localizer.t; appending string.Empty turns a null result into an empty
    /// string, because C# string concatenation treats null as empty.
    /// </summary>
    public virtual string _t(string text)
    {
        return Localizer.t(text) + string.Empty;
    }

    /// <summary>
    /// Queue of display commands that the recursive DFS helpers produce during init and next
    /// consumes in order through doPreproces. Each 'next' entry ends the batch shown in one step.
    /// </summary>
    Array preAlgorithm;

    /// <summary>
    /// Caches the Main component of the main camera, which every other method uses for selection
    /// and settings, and creates the shared log. rewind and addLog assume both exist.
    /// </summary>
    public virtual void Start()
    {
        main = (Main)Camera.main.GetComponent("Main");
        log = new Array();
    }

    public virtual void Update () {
        scrollPositionLog = GUIDrag.Update(scrollPositionLog, 4);
    }

    /// <summary>
    /// Greedy coloring of one node: walks the palette in order and gives the node the first color
    /// no neighbour currently has, through main.selectNode. colors_used rises with every palette
    /// slot tried, so it reaches the chosen slot whenever that is the highest so far. Example: if
    /// the neighbours are red and blue, red (1) and blue (2) are taken, green (3) is free, and
    /// colors_used becomes at least 3.
    /// </summary>
    public virtual void colorNode(GameObject node)
    {
        GameObject adjacent = null;
        Array adjacents = Api.getAdjacentNodes(node, false);
        int color_number = 0;
        foreach (object color in colors)
        {
            color_number++;
            if (color_number > colors_used) colors_used = color_number;
            bool colorIsFree = true;

            foreach (GameObject node_adj in adjacents)
            {
                adjacent = node_adj;
                if (main.getNodeColor(adjacent).Equals(color)) colorIsFree = false;
            }

            if (colorIsFree)
            {
                main.selectNode(node, (Color)color, Color.white, false);
                break;
            }
        }
    }

    /// <summary>
    /// Reports whether end can already be reached from origin using only the given edges. Kruskal's
    /// step uses it: if the ends are already connected, adding the edge (origin, end) would close a
    /// cycle. A self-loop (origin is end) is a cycle by itself. Edges are treated as undirected,
    /// and self-loops are skipped when collecting neighbours.
    /// </summary>
    public virtual bool createsCycle(GameObject origin, GameObject end, Array edges)
    {
        // Breadth-style search over the edge list: stack_aux only grows and is rescanned from
        // index 0 on every pass, while visited_nodes marks nodes whose edges have already been
        // expanded.
        GameObject adjacent_node = null, edge = null, node_aux = null;
        Array stack_aux = new Array(), visited_nodes = new Array(), aux_adj = new Array();
        bool found_adjacents = false;
        if (origin == end) return true;
        stack_aux.Push(origin);

        // Each pass expands every node in stack_aux that is not yet expanded. The loop ends after
        // a pass that expands none, when every reachable node has been checked.
        while (true)
        {
            found_adjacents = false;
            for (int index = 0; index < stack_aux.length; index++)
            {
                node_aux = (GameObject)stack_aux[index];
                if (!Api.inArray(node_aux, visited_nodes))
                {
                    found_adjacents = true;

                    aux_adj = new Array();
                    // Example: with edges A-B and B-C and the query (A, C), the first pass expands
                    // A and queues B. The second pass expands B, meets edge B-C whose far end is
                    // C, and returns true.
                    foreach (GameObject edge_n in edges)
                    {
                        edge = edge_n;
                        EdgeScript = (Edge)edge.GetComponent("Edge");
                        // Endpoints are matched by name here, but the target is compared by
                        // reference in the return checks.
                        if (EdgeScript.origin.name == node_aux.name && EdgeScript.end.name != node_aux.name)
                        {
                            if (EdgeScript.end == end) return true;
                            aux_adj.Push(EdgeScript.end);
                        }
                        else if (EdgeScript.end.name == node_aux.name && EdgeScript.origin.name != node_aux.name)
                        {
                            if (EdgeScript.origin == end) return true;
                            aux_adj.Push(EdgeScript.origin);
                        }
                    }

                    foreach (GameObject adjacent_node_n in aux_adj)
                    {
                        adjacent_node = adjacent_node_n;
                        if (!Api.inArray(adjacent_node, stack_aux))
                        {
                            stack_aux.Push(adjacent_node);
                        }
                    }

                    visited_nodes.Push(node_aux);
                }
            }

            if (!found_adjacents)
            {
                break;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true for depth-first, breadth-first, connected components, greedy coloring and BFS
    /// coloring only; every other selection gives false.
    /// </summary>
    public virtual bool isUnlocked()
    {
        return (selected_algorithm == algorithms.Depth_first || selected_algorithm == algorithms.Breadth_first || selected_algorithm == algorithms.Connectivity || selected_algorithm == algorithms.Coloring || selected_algorithm == algorithms.BFS_coloring)? true : false;
    }

    /// <summary>
    /// Maps selected_algorithm to its localized display name, which rewind stores in algorithm_name
    /// and writes as the log header.
    /// </summary>
    public virtual string getName()
    {
        string name = string.Empty;
        switch (selected_algorithm)
        {
            case algorithms.Depth_first:
                name = _t("Depth-first search");
                break;
            case algorithms.Breadth_first:
                name = _t("Breadth-first search");
                break;
            case algorithms.Connectivity:
                name = _t("Count connected components");
                break;
            case algorithms.Coloring:
                name = _t("Greedy coloring");
                break;
            case algorithms.BFS_coloring:
                name = _t("BFS coloring");
                break;
            case algorithms.Dijkstra:
                name = _t("Dijkstra (shortest path)");
                break;
            case algorithms.A_star:
                name = _t("A*/A-star (shortest path, Euclidean distance)");
                break;
            case algorithms.DFS_tree:
                name = _t("DFS spanning tree");
                break;
            case algorithms.BFS_tree:
                name = _t("BFS spanning tree");
                break;
            case algorithms.Prim:
                name = _t("Prim's algorithm (min. spanning tree)");
                break;
            case algorithms.Kruskal:
                name = _t("Kruskal's algorithm (min. spanning tree)");
                break;
            case algorithms.Bridges:
                name = _t("Bridge edges");
                break;
            case algorithms.Articulation:
                name = _t("Articulation points");
                break;
            case algorithms.Eulerian:
                name = _t("Is it Eulerian?");
                break;
            case algorithms.Semi_eulerian:
                name = _t("Is it semi-Eulerian?");
                break;
            case algorithms.Is_tree:
                name = _t("Is it a tree?");
                break;
            case algorithms.Tarjan_components:
                name = _t("Tarjan's algorithm (strongly connected components)");
                break;
            case algorithms.Bipartite:
                name = _t("Is it bipartite?");
                break;
            case algorithms.Complete:
                name = _t("Is it complete?");
                break;
            case algorithms.Tree_center_unweighted:
                name = _t("Tree center (unweighted graph)");
                break;
            case algorithms.Tree_center_weighted:
                name = _t("Tree center (weighted graph)");
                break;
            case algorithms.Tree_radius:
                name = _t("Tree radius");
                break;
            case algorithms.Tree_diameter:
                name = _t("Tree diameter");
                break;
            case algorithms.Tree_node_eccentricity:
                name = _t("Tree node eccentricity");
                break;
            case algorithms.Tree_centroid:
                name = _t("Tree centroid");
                break;
            case algorithms.Complement:
                name = _t("Complement (inverse) graph");
                break;
            case algorithms.Fleury:
                name = _t("Fleury's algorithm");
                break;
            case algorithms.FordFulkerson:
                name = _t("Ford-Fulkerson (max. flow)");
                break;
            default:
                name = _t(string.Empty);
                break;
        }
        return name;
    }

    /// <summary>
    /// Clears everything a run accumulates: step, finished, the stacks, the command queue, the log,
    /// node and edge highlights and degree labels. Then, per algorithm, it tells Main whether start
    /// and end nodes must be picked and clears earlier picks, sets the requirement flags init will
    /// check, turns edge weights on where needed, writes the log header, puts Main in the
    /// before-algorithm state and rebuilds the palette.
    /// </summary>
    public virtual void rewind()
    {
        Array nodes = Api.getAllNodes();
        Array edges = Api.getAllEdges();
        GameObject edge;

        step = 0;
        finished = false;

        preAlgorithm = new Array();
        node_stack = new Array();
        edge_stack = new Array();
        node_aux_stack = new Array();

        // The log is emptied, replaced and rendered at once, so the previous run's text disappears
        // immediately.
        log.Clear();
        log = new Array();
        updateLog();

        message = string.Empty;
        components = 1;
        scrollPositionLog = new Vector2(0, 0);
        previous_current_node = null;

        main.unselectAllNodes();
        main.unselectAllEdges();

        /* General properties */

        must_be_simple = false;
        // Undirected is the default requirement. Only depth-first, breadth-first, greedy coloring,
        // BFS coloring, Dijkstra, A*, Tarjan and Ford-Fulkerson set must_be_undirected to false.
        // must_be_connected is not reset here, so each case below sets it.
        must_be_directed = false;
        must_be_undirected = true;
        must_be_no_loops = false;
        must_be_tree = false;
        must_be_unweighted = false;
        must_be_weighted = false;
        must_be_eulerian_or_semieulerian = false;

        Api.toggle_degrees(false, false);

        switch (selected_algorithm)
        {
            case algorithms.Depth_first:
                main.algorithm_needs_start_node = true;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = false;
                must_be_directed = false;
                must_be_undirected = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Breadth_first:
                main.algorithm_needs_start_node = true;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = false;
                must_be_directed = false;
                must_be_undirected = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Connectivity:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Coloring:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = false;
                must_be_directed = false;
                must_be_undirected = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.BFS_coloring:
                main.algorithm_needs_start_node = true;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = true;
                must_be_directed = false;
                must_be_undirected = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Dijkstra:
                main.algorithm_needs_start_node = true;
                main.algorithm_needs_end_node = true;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;
                // Shortest-path runs turn edge weights on, so weights are shown and read as costs.
                main.settings_edge_weights = true;
                main.enableWeights(main.settings_edge_weights);

                must_be_connected = false;
                must_be_directed = false;
                must_be_undirected = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.A_star:
                main.algorithm_needs_start_node = true;
                main.algorithm_needs_end_node = true;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;
                main.settings_edge_weights = true;
                must_be_directed = false;
                must_be_undirected = false;
                main.enableWeights(main.settings_edge_weights);

                // A* replaces each edge weight with the straight-line distance between its
                // endpoints, written with two decimals, so the weights and the heuristic measure
                // the same kind of distance. The weights are computed only here, so moving nodes
                // later leaves the old distances in place.
                foreach (object edge_n in edges)
                {
                    edge = (GameObject)edge_n;
                    EdgeScript = (Edge)edge.GetComponent("Edge");
                    float distance = Vector3.Distance(EdgeScript.origin.transform.position, EdgeScript.end.transform.position);
                    main.setEdgeWeight(edge, string.Empty + distance.ToString("F2"));
                }

                must_be_connected = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name);
                addLog(_t("Weights represent the Euclidean distance between nodes"));
                addLog(_t("Heuristic: Euclidean distance to end node"));
                addLog(string.Empty);

                break;

            case algorithms.DFS_tree:
                main.algorithm_needs_start_node = true;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.BFS_tree:
                main.algorithm_needs_start_node = true;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Prim:
                main.algorithm_needs_start_node = true;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;
                main.settings_edge_weights = true;
                main.enableWeights(main.settings_edge_weights);

                must_be_connected = true;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Kruskal:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;
                main.settings_edge_weights = true;
                main.enableWeights(main.settings_edge_weights);

                must_be_connected = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Bridges:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = true;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Articulation:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = true;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Eulerian:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;
                main.settings_edge_weights = true;

                must_be_connected = true;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Semi_eulerian:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;
                main.settings_edge_weights = true;

                must_be_connected = true;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Is_tree:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;
                main.settings_edge_weights = false;

                must_be_connected = true;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Tarjan_components:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = true;
                must_be_directed = true;
                must_be_undirected = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Bipartite:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = true;
                
                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Complete:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_simple = true;
                must_be_connected = true;
                must_be_no_loops = true;
                
                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Tree_center_unweighted:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = true;
                must_be_no_loops = true;
                must_be_tree = true;
                must_be_unweighted = true;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Tree_center_weighted:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = true;
                must_be_no_loops = true;
                must_be_tree = true;
                must_be_weighted = true;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Tree_radius:
            case algorithms.Tree_diameter:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = true;
                must_be_no_loops = true;
                must_be_tree = true;
                must_be_weighted = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Tree_node_eccentricity:
                main.algorithm_needs_start_node = true;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = true;
                must_be_no_loops = true;
                must_be_tree = true;
                must_be_weighted = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Tree_centroid:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = true;
                must_be_no_loops = true;
                must_be_tree = true;
                
                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Complement:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = false;
                must_be_no_loops = true;
                
                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.Fleury:
                main.algorithm_needs_start_node = false;
                main.algorithm_needs_end_node = false;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = true;
                must_be_no_loops = true;
                must_be_eulerian_or_semieulerian = true;
                
                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;

            case algorithms.FordFulkerson:
                main.algorithm_needs_start_node = true;
                main.algorithm_needs_end_node = true;
                main.algorithm_start_node = null;
                main.algorithm_end_node = null;

                must_be_connected = true;
                must_be_no_loops = true;
                must_be_weighted = true;
                must_be_directed = true;
                must_be_undirected = false;

                algorithm_name = getName();
                addLog(_t("Algorithm: ") + algorithm_name + "\n");

                break;
        }

        main.state = main_state.Before_algorithm;

        // Palette: six fixed colors, then one random color for each node present now. Components
        // and strongly connected components never outnumber nodes, so their palette indexes stay
        // in range as long as no nodes are added after rewind.
        colors_used = 0;
        colors = new Array();
        colors[0] = Color.red;
        colors[1] = Color.blue;
        colors[2] = Color.green;
        colors[3] = Color.yellow;
        colors[4] = Color.magenta;
        colors[5] = Color.cyan;
        for (int i = 0; i < Api.getAllNodes().length; i++)
        {
            int index = i + 6;
            colors[index] = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        }

        // The log panel starts hidden and is redrawn on the next OnGUI.
        showLog = false;
        update_log = true;
    }

    /// <summary>
    /// Coroutine that next starts on its first call. It checks the requirement flags in a fixed
    /// order and stops at the first failure, with finished set and the reason logged. Otherwise it
    /// shows the loading indicator for a frame and seeds the state the chosen algorithm's steps
    /// read; for the replayed algorithms it also runs the whole recursive search here.
    /// </summary>
    public virtual IEnumerator init()
    {
        GameObject start_node = null;
        GameObject node = null;
        Array nodes = Api.getAllNodes();
        int i;
        int random_index;
        aux_stack = new Array();
        node_stack = new Array();
        main.unselectAllNodes();
        main.unselectAllEdges();

        if (must_be_connected && Api.numConnectedComponents() != 1)
        {
            finished = true;
            message = _t("Connected graph required");
            addLog(message);
            yield break;
        }

        if (must_be_directed && !main.settings_directed)
        {
            finished = true;
            message = _t("Directed graph required");
            addLog(message);
            yield break;
        }

        if (must_be_undirected && main.settings_directed)
        {
            finished = true;
            message = _t("Undirected graph required");
            addLog(message);
            yield break;
        }

        if (must_be_weighted && !main.settings_edge_weights)
        {
            finished = true;
            message = _t("The graph must be weighted");
            addLog(message);
            yield break;
        }

        if (must_be_unweighted && main.settings_edge_weights)
        {
            finished = true;
            message = _t("The graph must be unweighted");
            addLog(message);
            yield break;
        }

        if (must_be_no_loops && Api.graphHasLoops())
        {
            finished = true;
            message = _t("The graph must not contain loops");
            addLog(message);
            yield break;
        }

        if (must_be_tree == true && Api.isTree() == false)
        {
            finished = true;
            message = _t("The graph must be a tree");
            addLog(message);
            yield break;
        }

        if (must_be_simple && Api.graphHasMultiEdges())
        {
            finished = true;
            message = _t("The graph must not contain multi-edges");
            addLog(message);
            yield break;
        }

        if (must_be_eulerian_or_semieulerian && !Api.isEulerian() && !Api.isSemiEulerian())
        {
            finished = true;
            message = _t("The graph must be Eulerian or semi-Eulerian");
            addLog(message);
            yield break;
        }

        // Loading is shown before seeding. For Bridges, Articulation, Tarjan and Fleury the
        // seeding does all of the algorithm's work at once.
        main.showLoading = true;
        yield return new WaitForEndOfFrame();

        switch (selected_algorithm)
        {
            case algorithms.Depth_first:
            case algorithms.Breadth_first:
            case algorithms.DFS_tree:
            case algorithms.BFS_tree:
                // Searches start from the user-picked start node; the DFS cases read the top of
                // node_stack and the BFS cases its front.
                node_stack.Push(main.algorithm_start_node);
                break;

            case algorithms.Prim:
            case algorithms.BFS_coloring:
                node_stack.Push(main.algorithm_start_node);
                break;

            case algorithms.Connectivity:
                // Connectivity starts from a random node, which is highlighted in colorBold and
                // read back as the first selected node.
                random_index = Random.Range(0, nodes.length);
                main.selectNode((GameObject)nodes[random_index], colorBold, Color.white, true);

                start_node = main.getFirstSelectedNode();
                node_stack.Push(start_node);
                break;

            // Greedy coloring and the unweighted tree center scan the whole graph on every step
            // and need no seed.
            case algorithms.Tree_center_unweighted:
            case algorithms.Coloring:
                break;

            case algorithms.A_star:
            case algorithms.Dijkstra:
                node_stack.Push(main.algorithm_start_node);

                // The start and end nodes have their selected flag cleared, and the end node is
                // shown in blue. The start gets distance and merit 0 and every other node -1,
                // which the steps treat as not reached (labelled Inf.). custom_array on each node
                // will hold the edges of the best path found to it.
                NodeScript = (Node)main.algorithm_start_node.GetComponent("Node");
                NodeScript.selected = false;
                NodeScript = (Node)main.algorithm_end_node.GetComponent("Node");
                NodeScript.selected = false;
                main.setNodeColor(main.algorithm_end_node, Color.blue, Color.white);

                node = null;
                foreach (object node_n in nodes)
                {
                    node = (GameObject)node_n;
                    NodeScript = (Node)node.GetComponent("Node");

                    if (node.name == main.algorithm_start_node.name)
                    {
                        NodeScript.distance = 0;
                        NodeScript.merit = 0;
                        Api.setCustomLabel(node, "0");
                    }
                    else
                    {
                        NodeScript.distance = -1;
                        NodeScript.merit = -1;
                        Api.setCustomLabel(node, _t("Inf."));
                    }

                    NodeScript.custom_array = new Array();
                }

                Array edges = Api.getAllEdges();
                foreach (object edge_n in edges)
                {
                    GameObject edge = (GameObject)edge_n;

                    EdgeScript = (Edge)edge.GetComponent("Edge");
                    // A negative weight or identical start and end nodes only mark the run
                    // finished. The loop continues, so every negative edge adds its own log line,
                    // and next then skips the steps.
                    if (EdgeScript.weight < 0)
                    {
                        finished = true;
                        message = _t("Can't run this algorithm with negative weights");
                        addLog(message);
                    }
                }

                if (main.algorithm_start_node.name == main.algorithm_end_node.name)
                {
                    finished = true;
                    message = _t("Start and end nodes are the same");
                    addLog(message);
                }

                break;

            case algorithms.Bridges:
                // Bridge search runs one DFS from node index 0, which reaches every node because a
                // connected graph is required. Its full trace is queued in preAlgorithm for next
                // to replay.
                time = 0;
                parent = new Array(nodes.length);
                disc = (int[])new Array(nodes.length).ToBuiltin(typeof(int));
                low = (int[])new Array(nodes.length).ToBuiltin(typeof(int));
                for (i = 0; i < nodes.length; i++)
                {
                    parent[i] = -1;
                    disc[i] = -1;
                    low[i] = -1;
                }

                edge_stack = new Array();
                doBridgesDFS(0);
                break;

            case algorithms.Articulation:
                time = 0;
                // Articulation search uses the same arrays plus visited, and collects the found
                // points in node_stack.
                visited = (bool[])new Array(nodes.length).ToBuiltin(typeof(bool));
                parent = new Array(nodes.length);
                disc = (int[])new Array(nodes.length).ToBuiltin(typeof(int));
                low = (int[])new Array(nodes.length).ToBuiltin(typeof(int));
                for (i = 0; i < nodes.length; i++)
                {
                    visited[i] = false;
                    parent[i] = -1;
                    disc[i] = -1;
                    low[i] = -1;
                }

                node_stack = new Array();
                doArticulationDFS(0);
                break;

            case algorithms.Tarjan_components:
                strong_components = 0;
                time = 0;
                visited = (bool[])new Array(nodes.length).ToBuiltin(typeof(bool));
                parent = new Array(nodes.length);
                disc = (int[])new Array(nodes.length).ToBuiltin(typeof(int));
                low = (int[])new Array(nodes.length).ToBuiltin(typeof(int));
                for (i = 0; i < nodes.length; i++)
                {
                    visited[i] = false;
                    parent[i] = -1;
                    disc[i] = -1;
                    low[i] = -1;
                }

                node_stack = new Array();
                strongly_connected_components = new Array();

                // Runs a DFS from the lowest-index unvisited node and repeats until every node is
                // visited, since in a directed graph one DFS may not reach every node.
                bool nodes_remaining = false;
                while (true)
                {
                    nodes_remaining = false;
                    for (i = 0; i < nodes.length; i++)
                    {
                        if (!visited[i])
                        {
                            nodes_remaining = true;
                            doTarjanComponents(i);
                            break;
                        }
                    }

                    if (nodes_remaining == false)
                    {
                        break;
                    }
                }
                
                break;

            case algorithms.Eulerian:
            case algorithms.Semi_eulerian:
                // The Eulerian checks only need the odd-degree counter; next examines one node per
                // step, in list order.
                odd_degrees = 0;
                break;

            case algorithms.Is_tree:
            case algorithms.Bipartite:
                // The tree test uses a DFS and the bipartite test a BFS, both starting from the
                // first node in the list.
                node_stack.Push(nodes[0]);
                break;

            case algorithms.Complete:
                break;

            case algorithms.Tree_center_weighted:
            case algorithms.Tree_radius:
            case algorithms.Tree_diameter:
            case algorithms.Tree_centroid:
                // Every node is queued for one eccentricity or centroid-weight computation per
                // step; every entry of eccentricities starts at 0.
                node_stack = nodes;
                eccentricities = (float[])new Array(nodes.length).ToBuiltin(typeof(float));
                for (i = 0; i < nodes.length; i++)
                {
                    eccentricities[i] = 0f;
                }
                break;

            case algorithms.Tree_node_eccentricity:
                // Eccentricity of the picked node: a DFS from it accumulates distances, so every
                // distance starts at 0.
                node_stack.Push(main.algorithm_start_node);
                foreach (object node_n in nodes)
                {
                    node = (GameObject)node_n;
                    NodeScript = (Node)node.GetComponent("Node");
                    
                    NodeScript.distance = 0;
                }
                current_distance = 0;
                break;

            case algorithms.Complement:
                // Complement visits every node once, in list order.
                foreach (object node_n in nodes)
                {
                    node = (GameObject)node_n;
                    node_stack.Push(node);
                }
                break;

            case algorithms.Fleury:
                // Fleury's walk must start at an odd-degree node when one exists, since a
                // semi-Eulerian graph has exactly two; otherwise it starts at a random node.
                // doFleury computes the whole walk now and queues its display for replay.
                visited = (bool[])new Array(nodes.length).ToBuiltin(typeof(bool));
                int first_odd = -1;
                i = 0;
                while (i < nodes.length)
                {
                    node = (GameObject)nodes[i];
                    NodeScript = (Node)node.GetComponent("Node");
                    if (NodeScript.degree % 2 == 1)
                    {
                        first_odd = i;
                        break;
                    }
                    i++;
                }

                eulerian_path_cycle = string.Empty;
                if (first_odd != -1)
                {
                    preAlgorithm.Push("log;" + _t("First node with an odd degree") + ": " + Api.getNodeLabel((GameObject)nodes[first_odd]));
                    doFleury(first_odd);
                }
                else
                {
                    random_index = Random.Range(0, nodes.length);
                    preAlgorithm.Push("log;" + _t("First node (random)") + ": " + Api.getNodeLabel((GameObject)nodes[random_index]));
                    doFleury(random_index);
                }
                break;

            case algorithms.FordFulkerson:
                // Ford-Fulkerson state: node_stack is the current labelling path, edge_stack holds
                // the edge indexes between its nodes, and node_aux_stack the nodes labelled this
                // round. The start node's distance serves as its capacity label and is infinite,
                // so the first edge alone limits the first label.
                node_stack.Push(main.algorithm_start_node);

                node_aux_stack.Push(main.algorithm_start_node);
                flow = new float[Api.getAllEdges().length];
                max_flow = 0;

                NodeScript = (Node)main.algorithm_start_node.GetComponent("Node");
                NodeScript.selected = false;
                NodeScript.distance = float.PositiveInfinity;
                NodeScript = (Node)main.algorithm_end_node.GetComponent("Node");
                NodeScript.selected = false;
                main.setNodeColor(main.algorithm_end_node, Color.blue, Color.white);

                Api.setCustomLabel(main.algorithm_start_node, "[Inf. -]");

                break;

            default:
                break;
        }

        update_log = true;
        main.showLoading = false;
        yield return new WaitForEndOfFrame();
        inited = true;
    }

    /// <summary>
    /// Performs one visible step per call, as a coroutine. On the first call after rewind (step 0)
    /// it starts init and yields a frame, so the first algorithm step happens in that same call
    /// with step equal to 1. Each step reads and updates the fields left by the previous call,
    /// highlights what changed, logs it, and sets finished when a result is reached. Afterwards
    /// step is incremented and the log is marked for redraw.
    /// </summary>
    public virtual IEnumerator next()
    {
        GameObject node = null, edge = null, nextnode = null, currentSelectedEdge = null;
        Array nodes = Api.getAllNodes();
        Array all_edges = Api.getAllEdges();
        int i;

        if (step == 0)
        {
            inited = false;
        }

        // Runs at most once, because step becomes 1 inside it and the condition then fails.
        while (inited == false && step == 0)
        {
            StartCoroutine(init());
            step++;
            yield return new WaitForEndOfFrame();
        }

        // A failed requirement in init or a completed run leaves finished set, and the call then
        // changes nothing.
        if (finished == false)
        {
            algorithms currentAlgorithm = selected_algorithm;
            

            switch (currentAlgorithm)
            {
                case algorithms.FordFulkerson:
                    // Labelling method: the node on top of the stack follows the usable edge with
                    // the most capacity left to a node not yet labelled in this round, forwards
                    // while capacity remains on it or backwards while it carries flow. A node with
                    // nothing left to follow is backed out of. Once the end node is labelled, its
                    // capacity is sent along the predecessors and the labelling starts again.
                    current_node = (GameObject)node_stack[node_stack.length - 1];
                    // The node on top of node_stack is the end of the current labelling path.
                    main.selectNode(current_node, colorBold, Color.white, false);
                    NodeScript = (Node)current_node.GetComponent("Node");

                    float max_weight = 0;
                    int max_weight_edge = -1;
                    // Scans every edge for one that touches the current node and has spare
                    // capacity toward an unlabelled node, keeping the largest. The strict
                    // comparison keeps the first such edge on ties and ignores edges with nothing
                    // left.
                    for (i = 0; i < all_edges.length; i++)
                    {
                        EdgeScript = (Edge)((GameObject)all_edges[i]).GetComponent("Edge");
                        bool forward = EdgeScript.origin == current_node;
                        // Forward residual is the capacity (the edge weight) minus the flow;
                        // backward residual is the flow already sent, which can be pushed back. An
                        // edge that does not touch the current node still gets a value here, but
                        // the next test excludes it.
                        float remaining = forward ? EdgeScript.weight - flow[i] : flow[i];
                        if ((forward || EdgeScript.end == current_node) && remaining > max_weight && !Api.inArray(forward ? EdgeScript.end : EdgeScript.origin, node_aux_stack))
                        {
                            max_weight = remaining;
                            max_weight_edge = i;
                            nextnode = forward ? EdgeScript.end : EdgeScript.origin;
                        }
                    }

                    if (max_weight_edge != -1)
                    {
                        Api.selectEdge((GameObject)all_edges[max_weight_edge], colorBold, false);
                        // The label carries the bottleneck so far: the smaller of the current
                        // node's capacity label and this edge's residual. Example: the start is
                        // labelled Inf.; edge S->A with weight 5 and no flow gives A the label
                        // [5,S], then A->T with weight 3 gives T [3,A].
                        float capacity = NodeScript.distance < max_weight ? NodeScript.distance : max_weight;
                        ((Node)nextnode.GetComponent("Node")).distance = capacity;
                        Api.setCustomLabel(nextnode, "[" + capacity + "," + Api.getNodeLabel(current_node) + "]");
                        addLog(_t("Node") + " " + Api.getNodeLabel(nextnode) + ": [" + capacity + "," + Api.getNodeLabel(current_node) + "]");

                        node_stack.Push(nextnode);
                        edge_stack.Push(max_weight_edge);
                        node_aux_stack.Push(nextnode);

                        // Reaching the end node completes an augmenting path whose bottleneck is
                        // the end node's capacity.
                        if (nextnode == main.algorithm_end_node)
                        {
                            // edge_stack[i] joins node_stack[i] to node_stack[i+1]. An edge whose
                            // origin is node_stack[i] was used forwards and gains the capacity;
                            // otherwise it was used backwards and loses it. In the example both
                            // edges gain 3 and max_flow rises by 3.
                            for (i = 0; i < edge_stack.length; i++)
                            {
                                EdgeScript = (Edge)((GameObject)all_edges[(int)edge_stack[i]]).GetComponent("Edge");
                                flow[(int)edge_stack[i]] += EdgeScript.origin == (GameObject)node_stack[i] ? capacity : -capacity;
                            }
                            max_flow += capacity;
                            addLog(Api.printNodes(node_stack));
                            addLog("Flujo max: " + max_flow);

                            // A new labelling round starts from the start node alone, with
                            // highlights and labels cleared and the start and end markings
                            // restored.
                            node_stack = new Array();
                            node_stack.Push(main.algorithm_start_node);
                            node_aux_stack = new Array();
                            node_aux_stack.Push(main.algorithm_start_node);
                            edge_stack = new Array();
                            main.unselectAllNodes();
                            main.unselectAllEdges();
                            Api.hideCustomLabels();
                            Api.setCustomLabel(main.algorithm_start_node, "[Inf. -]");
                            main.setNodeColor(main.algorithm_end_node, Color.blue, Color.white);
                        }
                    }
                    else if (node_stack.length > 1)
                    {
                        // Dead end: the node leaves the path but stays in node_aux_stack, so it is
                        // not labelled again this round.
                        node_stack.Pop();
                        edge_stack.Pop();
                        main.selectNode(current_node, colorGray, Color.white, false);
                        addLog(_t("All edges visited from node ") + Api.getNodeLabel(current_node));
                    }
                    else
                    {
                        // Only the start node is left and it has no usable edge, so no augmenting
                        // path remains and max_flow is the result.
                        finished = true;
                        message = _t("Finished") + " - Flujo max: " + max_flow;
                        addLog(message);
                    }

                    break;

                case algorithms.Is_tree:
                case algorithms.DFS_tree:
                case algorithms.Connectivity:
                case algorithms.Tree_node_eccentricity:
                case algorithms.Depth_first:
                    // For the walks that shade visited nodes, every selected node is dimmed to
                    // colorLight before the current node is drawn again; Connectivity keeps its
                    // component colors instead.
                    if (selected_algorithm == algorithms.Depth_first ||
                        selected_algorithm == algorithms.DFS_tree ||
                        selected_algorithm == algorithms.Is_tree ||
                        selected_algorithm == algorithms.Tree_node_eccentricity)
                    {
                        foreach (object node_n in Api.getAllNodes())
                        {
                            node = (GameObject)node_n;
                            NodeScript = (Node)node.GetComponent("Node");
                            if (NodeScript.selected == true)
                            {
                                main.selectNode(node, colorLight, Color.white, false);
                            }
                        }
                    }

                    // DFS: the current node is the top of node_stack.
                    current_node = (GameObject)node_stack[node_stack.length - 1];

                    NodeScript = (Node)current_node.GetComponent("Node");

                    // highlight1 colors the current node and highlight2 the edge being explored;
                    // DFS_tree grays explored edges and paints only the tree edges bold.
                    Color highlight1 = Color.red, highlight2 = Color.red;
                    if (selected_algorithm == algorithms.Depth_first)
                    {
                        highlight1 = colorBold;
                        highlight2 = colorBold;
                    }
                    else if (selected_algorithm == algorithms.DFS_tree)
                    {
                        highlight1 = colorBold;
                        highlight2 = colorGray;
                    }
                    else if (selected_algorithm == algorithms.Is_tree)
                    {
                        highlight1 = colorBold;
                        highlight2 = colorBold;
                    }
                    else if (selected_algorithm == algorithms.Tree_node_eccentricity)
                    {
                        highlight1 = colorBold;
                        highlight2 = colorBold;
                        // Distances of neighbours discovered from this node are measured from
                        // here.
                        current_distance = NodeScript.distance;
                    }
                    else if (selected_algorithm == algorithms.Connectivity)
                    {
                        // Each component gets the next palette color: the first red, the second
                        // blue, and so on.
                        highlight1 = (Color)colors[components - 1];
                        highlight2 = (Color)colors[components - 1];
                    }
                    main.selectNode(current_node, highlight1, Color.white, false);

                    if (previous_current_node == null || !previous_current_node.Equals(current_node)) addLog(_t("Current node: ") + Api.getNodeLabel(current_node));
                    previous_current_node = current_node;
                    // node_aux_stack keeps nodes in first-visit order for the final report.
                    if (!Api.inArray(current_node, node_aux_stack)) node_aux_stack.Push(current_node);

                    // In an undirected graph the walk may leave through any incident edge; in a
                    // directed one only through outgoing edges.
                    if (!main.settings_directed)
                    {
                        edges = Api.getNodeEdges(current_node);
                    }
                    else
                    {
                        edges = Api.getNodeEdgesOut(current_node);
                    }

                    // One step explores one edge: the first incident edge whose selected flag is
                    // clear. Edges drawn by Api.selectEdge in earlier steps count as explored,
                    // which in an undirected walk includes the edge back to the parent.
                    bool found_edge = false;
                    foreach (object edge_n in (Array)edges)
                    {
                        edge = (GameObject)edge_n;
                        EdgeScript = (Edge)edge.GetComponent("Edge");
                        if (!EdgeScript.selected)
                        {
                            currentSelectedEdge = edge;
                            found_edge = true;
                            break;
                        }
                    }

                    if (found_edge)
                    {
                        Api.selectEdge(currentSelectedEdge, highlight2, false);

                        EdgeScript = (Edge)currentSelectedEdge.GetComponent("Edge");
                        // The far end is whichever endpoint is not the current node.
                        if (EdgeScript.origin.name == current_node.name)
                        {
                            nextnode = EdgeScript.end;
                        }
                        else
                        {
                            nextnode = EdgeScript.origin;
                        }

                        NodeScript = (Node)nextnode.GetComponent("Node");
                        // An unselected node has not been visited yet, so it is pushed and becomes
                        // the current node on the next step.
                        if (!NodeScript.selected)
                        {
                            node_stack.Push(nextnode);
                            message = _t("New node found (") + Api.getNodeLabel(nextnode) + ")";
                            addLog(message);
                            addLog(_t("Node stack: ") + Api.printNodes(node_stack));

                            // The edge that first reaches a node is the DFS tree edge; it is
                            // recorded once and drawn bold over the gray.
                            if (selected_algorithm == algorithms.DFS_tree)
                            {
                                if (!Api.inArray(currentSelectedEdge, edge_stack))
                                {
                                    edge_stack.Push(currentSelectedEdge);
                                    Api.selectEdge(currentSelectedEdge, colorBold, false);
                                }
                                addLog(_t("Edges in tree: ") + Api.printEdges(edge_stack));
                            }

                            // In a tree the DFS path is the only path, so this sum is the exact
                            // distance. Example: A-B weighing 2 then B-C weighing 3 gives C a
                            // distance of 5, or 2 when the graph is unweighted.
                            if (selected_algorithm == algorithms.Tree_node_eccentricity)
                            {
                                if (main.settings_edge_weights == true)
                                {
                                    NodeScript.distance = current_distance + EdgeScript.weight;
                                }
                                else
                                {
                                    NodeScript.distance = current_distance + 1;
                                }
                                message = _t("Distance to node") + " " + Api.getNodeLabel(nextnode) + ": " + NodeScript.distance;
                                addLog(message);
                                Api.setCustomLabel(nextnode, string.Empty + NodeScript.distance);
                            }
                        }
                        else
                        {
                            message = _t("Node ") + Api.getNodeLabel(nextnode) + _t(" already visited");
                            addLog(message);

                            // Reaching a visited node through an unexplored edge means there is a
                            // second route to it, so the graph has a cycle and the tree test
                            // stops.
                            if (selected_algorithm == algorithms.Is_tree)
                            {
                                finished = true;
                                addLog(_t("The graph has at least one cycle"));
                                message = _t("The graph is not a tree");
                                addLog(message);
                            }
                        }
                    }
                    else
                    {
                        // No unexplored edge is left, so the walk backtracks by popping the
                        // current node.
                        node_stack.Pop();
                        message = _t("All edges visited from node ") + Api.getNodeLabel(current_node);
                        if (node_stack.length == 0)
                        {
                            finished = true;

                            // Connectivity restarts from the first node still unselected and
                            // counts one more component; when none remains, the count is final.
                            // Example: three isolated nodes end with components equal to 3.
                            if (selected_algorithm == algorithms.Connectivity)
                            {
                                foreach (object node_n in Api.getAllNodes())
                                {
                                    node = (GameObject)node_n;
                                    NodeScript = (Node)node.GetComponent("Node");
                                    if (NodeScript.selected == false)
                                    {
                                        finished = false;
                                        node_stack.Push(node);
                                        components++;
                                        break;
                                    }
                                }

                                if (finished)
                                {
                                    if (components <= 1)
                                    {
                                        message = _t("Finished (") + components + _t(" component)");
                                    }
                                    else
                                    {
                                        message = _t("Finished (") + components + _t(" components)");
                                    }
                                }
                                addLog(message);

                                if (finished == false)
                                {
                                    addLog(" - " + _t("Finished exploring this component"));
                                }
                            }
                            else if (selected_algorithm == algorithms.DFS_tree)
                            {
                                addLog(_t("Node visit order: ") + Api.printNodes(node_aux_stack));
                                addLog(_t("Edges in tree: ") + Api.printEdges(edge_stack));
                                message += " - " + _t("Finished");
                                addLog(message);
                            }
                            else if (selected_algorithm == algorithms.Is_tree)
                            {
                                addLog(_t("The graph doesn't have cycles"));
                                message = _t("The graph is a tree");
                                addLog(message);
                            }
                            else if (selected_algorithm == algorithms.Depth_first)
                            {
                                addLog(_t("Node visit order: ") + Api.printNodes(node_aux_stack));
                                message += " - " + _t("Finished");
                                addLog(message);
                            }
                            else if (selected_algorithm == algorithms.Tree_node_eccentricity)
                            {
                                // Eccentricity is the largest distance from the start node; the
                                // tree is connected, so every node was reached.
                                float max_distance = -1;
                                foreach (object node_n in Api.getAllNodes())
                                {
                                    node = (GameObject)node_n;
                                    NodeScript = (Node)node.GetComponent("Node");
                                    if (max_distance == -1) max_distance = NodeScript.distance;
                                    else if (max_distance < NodeScript.distance) max_distance = NodeScript.distance;
                                }

                                message = _t("Node eccentricity is") + " " + max_distance;
                                message += " - " + _t("Finished");
                                addLog(message);
                            }

                        }
                        else
                        {
                            addLog(message);
                            addLog(_t("Node stack: ") + Api.printNodes(node_stack));
                        }
                    }

                    addLog(string.Empty);

                    break;

                case algorithms.Bipartite:
                case algorithms.BFS_tree:
                case algorithms.BFS_coloring:
                case algorithms.Breadth_first:
                    // BFS family: node_stack is a queue whose front element, at index 0, is the
                    // current node; it leaves the queue only once all its edges are explored.
                    // Breadth_first and BFS_tree dim visited nodes and draw the front bold;
                    // coloring and bipartite runs color the front greedily instead.
                    if (selected_algorithm == algorithms.Breadth_first ||
                        selected_algorithm == algorithms.BFS_tree)
                    {
                        foreach (object node_n in Api.getAllNodes())
                        {
                            node = (GameObject)node_n;
                            NodeScript = (Node)node.GetComponent("Node");
                            if (NodeScript.selected == true)
                            {
                                main.selectNode(node, colorLight, Color.white, false);
                            }
                        }

                        current_node = (GameObject)node_stack[0];
                        main.selectNode(current_node, colorBold, Color.white, false);
                    }
                    else if (selected_algorithm == algorithms.BFS_coloring ||
                             selected_algorithm == algorithms.Bipartite)
                    {
                        current_node = (GameObject)node_stack[0];
                        colorNode(current_node);
                    }

                    if (previous_current_node == null || !previous_current_node.Equals(current_node)) addLog(_t("Current node: ") + Api.getNodeLabel(current_node));
                    previous_current_node = current_node;
                    if (!Api.inArray(current_node, node_aux_stack)) node_aux_stack.Push(current_node);

                    if (!main.settings_directed)
                    {
                        edges = Api.getNodeEdges(current_node);
                    }
                    else
                    {
                        edges = Api.getNodeEdgesOut(current_node);
                    }

                    // As in the DFS, one unexplored edge is handled per step. Example: for A with
                    // neighbours B and C, the steps queue B, queue C, then dequeue A.
                    found_edge = false;
                    foreach (object edge_n in (Array)edges)
                    {
                        edge = (GameObject)edge_n;
                        if (!edgeIsSelected(edge))
                        {
                            currentSelectedEdge = edge;
                            found_edge = true;
                            break;
                        }
                    }

                    if (found_edge)
                    {
                        if (selected_algorithm == algorithms.BFS_tree)
                            Api.selectEdge(currentSelectedEdge, colorGray, false);
                        else
                            Api.selectEdge(currentSelectedEdge, colorBold, false);

                        EdgeScript = (Edge)currentSelectedEdge.GetComponent("Edge");
                        if (EdgeScript.origin.name == current_node.name)
                        {
                            nextnode = EdgeScript.end;
                        }
                        else
                        {
                            nextnode = EdgeScript.origin;
                        }

                        NodeScript = (Node)nextnode.GetComponent("Node");
                        if (!NodeScript.selected)
                        {
                            // Only unselected nodes are queued, since selected ones were already
                            // processed, and a node already waiting in the queue is not added
                            // twice.
                            if (!Api.inArray(nextnode, node_stack))
                            {
                                node_stack.Push(nextnode);
                                message = _t("Adding node ") + Api.getNodeLabel(nextnode) + _t(" to the queue");
                                addLog(message);
                                addLog(_t("Node queue: ") + Api.printNodes(node_stack));

                                if (selected_algorithm == algorithms.BFS_tree)
                                {
                                    if (!Api.inArray(currentSelectedEdge, edge_stack))
                                    {
                                        edge_stack.Push(currentSelectedEdge);
                                        Api.selectEdge(currentSelectedEdge, colorBold, false);
                                    }
                                    addLog(_t("Edges in tree: ") + Api.printEdges(edge_stack));
                                }
                            }
                            else
                            {
                                message = _t("Node ") + Api.getNodeLabel(nextnode) + _t(" already in queue");
                                addLog(message);
                            }
                        }
                        else
                        {
                            message = _t("Node ") + Api.getNodeLabel(nextnode) + _t(" already visited");
                            addLog(message);
                        }
                    }
                    else
                    {
                        // The finished node is dequeued, and an empty queue ends the search.
                        node_stack.Shift();
                        message = _t("All edges explored from node ") + Api.getNodeLabel(current_node);
                        addLog(message);

                        if (node_stack.length == 0)
                        {
                            finished = true;
                            message = _t("Finished");
                        }

                        // The bipartite test stops as soon as more than two colors have been used;
                        // this is checked each time a node is dequeued.
                        if (selected_algorithm == algorithms.Bipartite && colors_used > 2) finished = true;

                        // BFS coloring continues in the next uncolored component, as Connectivity
                        // does, so the final color count covers the whole graph.
                        if (finished && selected_algorithm == algorithms.BFS_coloring)
                        {
                            foreach (object node_n in Api.getAllNodes())
                            {
                                node = (GameObject)node_n;
                                NodeScript = (Node)node.GetComponent("Node");
                                if (NodeScript.selected == false)
                                {
                                    finished = false;
                                    node_stack.Push(node);
                                    components++;
                                    break;
                                }
                            }

                            if (finished)
                            {
                                if (colors_used == 1)
                                {
                                    message += " (" + colors_used + " " + _t("color") + ")";
                                }
                                else
                                {
                                    message += " (" + colors_used + " " + _t("colors") + ")";
                                }
                            }
                            addLog(message);

                            if (finished == false)
                            {
                                addLog(_t(" - Finished exploring this component"));
                            }
                        }
                        else if (finished && selected_algorithm == algorithms.BFS_tree)
                        {
                            addLog(_t("Node visit order: ") + Api.printNodes(node_aux_stack));
                            addLog(_t("Edges in tree: ") + Api.printEdges(edge_stack));
                            message += " - " + _t("Finished");
                            addLog(message);
                        }
                        else if (finished && selected_algorithm == algorithms.Bipartite)
                        {
                            // Bipartite exactly when two colors were used.
                            if (colors_used == 2)
                            {
                                addLog(_t("The graph can be colored with 2 colors"));
                                message = _t("The graph is bipartite");
                            }
                            else
                            {
                                addLog(_t("The graph can't be colored with 2 colors"));
                                message = _t("The graph is NOT bipartite");
                            }
                            message += " - " + _t("Finished");
                            addLog(message);
                        }
                        else if (finished && selected_algorithm == algorithms.Breadth_first)
                        {
                            addLog(_t("Node visit order: ") + Api.printNodes(node_aux_stack));
                            message += " - " + _t("Finished");
                            addLog(message);
                        }

                        if (!finished)
                        {
                            addLog(_t("Node queue: ") + Api.printNodes(node_stack));
                        }
                    }

                    addLog(string.Empty);

                    break;

                case algorithms.Coloring:
                    // Search for max degree
                    int max_degree = -1;
                    // Only uncolored nodes, those whose selected flag is still clear, compete;
                    // max_degree ends as the highest degree among them.
                    foreach (object node_n in Api.getAllNodes())
                    {
                        node = (GameObject)node_n;
                        NodeScript = (Node)node.GetComponent("Node");

                        if (!NodeScript.selected && NodeScript.degree > max_degree) {
                            max_degree = NodeScript.degree;
                        }
                    }

                    Array max_degree_nodes = new Array();
                    foreach (object node_n in Api.getAllNodes())
                    {
                        node = (GameObject)node_n;
                        NodeScript = (Node)node.GetComponent("Node");
                        if (!NodeScript.selected && NodeScript.degree == max_degree)
                        {
                            max_degree_nodes.Push(node);
                        }
                    }

                    addLog(_t("Next max. degree is: ") + max_degree);

                    GameObject selectedNode = null;
                    if (max_degree_nodes.length == 1)
                    {
                        selectedNode = (GameObject)max_degree_nodes[0];
                        addLog(_t("There is only one candidate: ") + Api.getNodeLabel(selectedNode));
                    } else
                    {
                        addLog(_t("There are ") + max_degree_nodes.length + _t(" candidates: ") + Api.printNodes(max_degree_nodes));
                        // Calculate error degree
                        addLog(_t("Calculating error degree for each candidate..."));

                        // Tie-break: a candidate's error degree counts its uncolored neighbours
                        // whose degree is at least its own. Example: two candidates of degree 3, A
                        // with two such neighbours and B with one, get 2 and 1, so A is colored
                        // first.
                        foreach (object node_n in max_degree_nodes)
                        {
                            node = (GameObject)node_n;
                            NodeScript = (Node)node.GetComponent("Node");
                            int parent_degree = NodeScript.degree;
                            int error_degree = 0;

                            foreach (object adjacent_node_n in Api.getAdjacentNodes(node, false))
                            {
                                GameObject adjacent_node = (GameObject)adjacent_node_n;
                                NodeScript = (Node)adjacent_node.GetComponent("Node");
                                if (!NodeScript.selected)
                                {
                                    if (NodeScript.degree >= parent_degree)
                                    {
                                        error_degree++;
                                    }
                                }
                            }
                            NodeScript = (Node)node.GetComponent("Node");
                            NodeScript.error_degree = error_degree;
                            addLog(_t("Node ") + Api.getNodeLabel(node) + _t(" has an error degree of ") + error_degree);
                        }

                        // Search for max error degree
                        int max_error_degree = -1;
                        foreach (object node_n in max_degree_nodes)
                        {
                            node = (GameObject)node_n;
                            NodeScript = (Node)node.GetComponent("Node");
                            if (!NodeScript.selected && NodeScript.error_degree > max_error_degree)
                            {
                                max_error_degree = NodeScript.error_degree;
                            }
                        }

                        addLog(_t("Max. error degree is: ") + max_error_degree);

                        GameObject temp = null;
                        // Among equal error degrees, the first candidate in list order wins.
                        foreach (object node_n in max_degree_nodes)
                        {
                            node = (GameObject)node_n;
                            NodeScript = (Node)node.GetComponent("Node");
                            if (!NodeScript.selected && NodeScript.error_degree == max_error_degree)
                            {
                                temp = node;
                                break;
                            }
                        }
                        selectedNode = temp;
                        addLog(_t("Node ") + Api.getNodeLabel(selectedNode) + _t(" has max. error degree"));
                    }

                    // Color
                    colorNode(selectedNode);
                    message = _t("Colored node ") + Api.getNodeLabel(selectedNode);

                    // Check end
                    finished = true;
                    // The run ends once no node still has its selected flag clear.
                    foreach (object node_n in Api.getAllNodes())
                    {
                        node = (GameObject)node_n;
                        NodeScript = (Node)node.GetComponent("Node");
                        if (!NodeScript.selected)
                        {
                            finished = false;
                            break;
                        }
                    }

                    if (finished)
                    {
                        message += " - " + _t("Finished");
                        if (colors_used == 1)
                        {
                            message += " (" + colors_used + " " + _t("color") + ")";
                        }
                        else
                        {
                            message += " (" + colors_used + " " + _t("colors") + ")";
                        }
                    }
                    addLog(message);
                    addLog(string.Empty);
                    break;

                case algorithms.Dijkstra:
                case algorithms.A_star:
                    // Dijkstra and A*: each step settles current_node, relaxes its edges and picks
                    // the next node to settle. distance holds the path length found so far and
                    // merit the ordering value, which equals distance for Dijkstra and adds the
                    // straight-line distance to the end node for A*.
                    float heuristicDistance = 0;

                    bool continueLoop = true;

                    // The first step settles the start node; later steps use the node chosen at
                    // the end of the previous call.
                    if (step == 1)
                        current_node = main.algorithm_start_node;
                    // Selecting the node marks it settled; settled nodes are never relaxed or
                    // chosen again.
                    main.selectNode(current_node, colorBold, Color.white, true);

                    NodeScript = (Node)current_node.GetComponent("Node");
                    float node_distance = NodeScript.distance;
                    // The settled node's custom_array lists the edges of its best path, which are
                    // redrawn bold below.
                    Array previous_edges = NodeScript.custom_array;

                    foreach (object node_n in Api.getAllNodes())
                    {
                        node = (GameObject)node_n;
                        NodeScript = (Node)node.GetComponent("Node");
                        if (NodeScript.selected == true)
                        {
                            main.selectNode(node, colorLight, Color.white, false);
                        }
                    }

                    main.unselectAllEdges();
                    foreach (object edge_n in previous_edges)
                    {
                        edge = (GameObject)edge_n;
                        Api.selectEdge(edge, colorBold, false);

                        EdgeScript = (Edge)edge.GetComponent("Edge");

                        main.selectNode(EdgeScript.origin, colorBold, Color.white, false);
                        main.selectNode(EdgeScript.end, colorBold, Color.white, false);
                    }

                    // Settling the end node ends the search, because its path is final.
                    if (current_node.name == main.algorithm_end_node.name)
                        finished = true;

                    if (!finished)
                    {
                        addLog(_t("Updating distances from ") + Api.getNodeLabel(current_node));
                        addLog(_t("Current distance: ") + node_distance);
                        
                        if (!main.settings_directed)
                        {
                            edges = Api.getNodeEdges(current_node);
                        }
                        else
                        {
                            edges = Api.getNodeEdgesOut(current_node);
                        }

                        foreach (object edge_n in (Array)edges)
                        {
                            edge = (GameObject)edge_n;
                            EdgeScript = (Edge)edge.GetComponent("Edge");

                            GameObject adjacentNode = null;
                            if (EdgeScript.origin.name == current_node.name)
                            {
                                adjacentNode = EdgeScript.end;
                            }
                            else
                            {
                                adjacentNode = EdgeScript.origin;
                            }
                            NodeScript = (Node)adjacentNode.GetComponent("Node");

                            if (selected_algorithm == algorithms.A_star)
                                heuristicDistance = Vector3.Distance(adjacentNode.transform.position, main.algorithm_end_node.transform.position);
                            else
                                heuristicDistance = 0;

                            // Example for Dijkstra: from S at distance 0, edges S-A of weight 2
                            // and S-B of weight 5 give A 2 and B 5. Settling A with A-B of weight
                            // 1 offers B 3, which replaces 5, and B's path becomes S-A, A-B.
                            float candidateDistance = node_distance + EdgeScript.weight + heuristicDistance;

                            // A merit of -1 means not reached yet, so any candidate replaces it.
                            if (!NodeScript.selected && (NodeScript.merit == -1 || NodeScript.merit > candidateDistance))
                            {
                                NodeScript.merit = candidateDistance;
                                if (selected_algorithm == algorithms.Dijkstra)
                                    addLog(_t("Updated node ") + Api.getNodeLabel(adjacentNode) + ", " + _t("value") + " = " + candidateDistance);
                                else
                                    addLog(_t("Updated node ") + Api.getNodeLabel(adjacentNode) + ", " + _t("value") + " = " + candidateDistance + ": " + (node_distance + EdgeScript.weight) + _t(" (current distance) + ") + heuristicDistance + _t(" (heuristic)"));

                                // The neighbour's path is a fresh copy of the settled node's path
                                // plus this edge, so later changes to one list leave the other
                                // untouched.
                                NodeScript.custom_array = new Array();
                                foreach (object previous_edge_n in previous_edges)
                                    NodeScript.custom_array.Push(previous_edge_n);
                                NodeScript.custom_array.Push(edge);

                                // distance excludes the heuristic, so relaxing from this node
                                // later adds only real weights.
                                NodeScript.distance = node_distance + EdgeScript.weight;
                            }

                            Api.setCustomLabel(adjacentNode, string.Empty + NodeScript.merit.ToString("F2"));
                            // node_stack is the frontier: reached nodes are added once and never
                            // removed, and the selection below skips settled ones.
                            if (!Api.inArray(adjacentNode, node_stack))
                                node_stack.Push(adjacentNode);
                        }

                        // Picks the unsettled frontier node with the smallest merit; on a tie the
                        // end node is preferred, so the search can finish sooner.
                        float min_node_value = -1;
                        foreach (object node_n in node_stack)
                        {
                            node = (GameObject)node_n;
                            NodeScript = (Node)node.GetComponent("Node");

                            if (!NodeScript.selected)
                            {
                                if (min_node_value == -1)
                                {
                                    current_node = node;
                                    min_node_value = NodeScript.merit;
                                }
                                else
                                {
                                    if (NodeScript.merit < min_node_value)
                                    {
                                        current_node = node;
                                        min_node_value = NodeScript.merit;
                                    }
                                    else if (NodeScript.merit == min_node_value && node.name == main.algorithm_end_node.name)
                                    {
                                        current_node = node;
                                        min_node_value = NodeScript.merit;
                                    }
                                }
                            }
                        }

                        // No unsettled node left on the frontier means the end node cannot be
                        // reached.
                        if (min_node_value == -1)
                        {
                            finished = true;
                            continueLoop = false;
                        }
                        else
                        {
                            addLog(_t("Min. node value is ") + min_node_value);
                            NodeScript = (Node)current_node.GetComponent("Node");
                            message = _t("Next node will be ") + Api.getNodeLabel(current_node) + ", " + _t("distance") + " = " + NodeScript.distance;
                            addLog(message);
                        }
                    }

                    if (finished)
                    {
                        // previous_edges is the end node's best path, read at the start of this
                        // step. The graph is grayed, that path is drawn bold, and its weights are
                        // summed for the total.
                        if (continueLoop)
                        {
                            float finalDistance = 0;
                            main.unselectAllNodes();
                            main.unselectAllEdges();

                            foreach (object edge_n in all_edges)
                            {
                                edge = (GameObject)edge_n;
                                Api.selectEdge(edge, colorGray, false);
                            }

                            foreach (object node_n in Api.getAllNodes())
                            {
                                node = (GameObject)node_n;
                                NodeScript = (Node)node.GetComponent("Node");
                                main.selectNode(node, colorGray, Color.white, false);
                            }

                            foreach (object edge_n in previous_edges)
                            {
                                edge = (GameObject)edge_n;
                                EdgeScript = (Edge)edge.GetComponent("Edge");

                                finalDistance += EdgeScript.weight;

                                main.selectNode(EdgeScript.origin, colorBold, Color.white, false);
                                main.selectNode(EdgeScript.end, colorBold, Color.white, false);
                                EdgeScript.selected = false;
                                Api.selectEdge(edge, colorBold, false);
                            }

                            message = _t("Finished with distance ") + finalDistance;
                        }
                        else
                        {
                            message = _t("Can't reach node ") + Api.getNodeLabel(main.algorithm_end_node) + _t(" in this connected component.");
                        }
                        addLog(message);
                    }

                    addLog(string.Empty);
                    break;

                case algorithms.Prim:
                    // First step only: the tree holds just the start node, which is highlighted
                    // while all edges turn gray.
                    if (node_stack.length == 1)
                    {
                        main.selectNode((GameObject)node_stack[0], colorLight, colorBold, false);
                        grayEdges();
                    }

                    addLog(_t("Nodes in tree: ") + Api.printNodes(node_stack));

                    Array candidateEdges = new Array();
                    GameObject smallestEdge = null;
                    foreach (object edge_n in all_edges)
                    {
                        edge = (GameObject)edge_n;
                        EdgeScript = (Edge)edge.GetComponent("Edge");
                        // A candidate crosses the cut, with exactly one endpoint in the tree; the
                        // lightest one is kept, the first in list order on ties. Example: tree
                        // {A}, edges A-B 4, A-C 1, B-C 2: A-C is added; then, with {A,C}, B-C
                        // beats A-B and the total weight is 3.
                        if ((Api.inArray(EdgeScript.origin, node_stack) && !Api.inArray(EdgeScript.end, node_stack)) ||
                           (!Api.inArray(EdgeScript.origin, node_stack) && Api.inArray(EdgeScript.end, node_stack)))
                        {
                            candidateEdges.Push(edge);
                            if (smallestEdge == null) smallestEdge = edge;
                            EdgeScriptAux = (Edge)smallestEdge.GetComponent("Edge");
                            if (EdgeScript.weight < EdgeScriptAux.weight) smallestEdge = edge;
                            addLog(_t("Edge between ") + Api.getNodeLabel(EdgeScript.origin) + _t(" and ") + Api.getNodeLabel(EdgeScript.end) + _t(", weight = ") + EdgeScript.weight);
                        }
                    }

                    if (smallestEdge != null)
                    {
                        edge_stack.Push(smallestEdge);
                        EdgeScript = (Edge)smallestEdge.GetComponent("Edge");

                        addLog(_t("Adding edge: ") + Api.getNodeLabel(EdgeScript.origin) + "-" + Api.getNodeLabel(EdgeScript.end));

                        // The endpoint outside the tree joins it.
                        if (Api.inArray(EdgeScript.origin, node_stack))
                        {
                            node_stack.Push(EdgeScript.end);
                            main.selectNode(EdgeScript.end, colorLight, colorBold, false);

                            message = _t("Adding node: ") + Api.getNodeLabel(EdgeScript.end);
                        }
                        else
                        {
                            node_stack.Push(EdgeScript.origin);
                            main.selectNode(EdgeScript.origin, colorLight, colorBold, false);

                            message = _t("Adding node: ") + Api.getNodeLabel(EdgeScript.origin);
                        }
                        addLog(message);

                        Api.selectEdge(smallestEdge, colorBold, false);
                    }
                    else
                    {
                        // No crossing edge is left, so every node reachable from the start is in
                        // the tree.
                        finished = true;
                        addLog(_t("Finished"));

                        float tree_weight = 0;
                        foreach (object edge_n in edge_stack)
                        {
                            edge = (GameObject)edge_n;
                            EdgeScript = (Edge)edge.GetComponent("Edge");
                            tree_weight += EdgeScript.weight;
                        }

                        addLog(_t("Tree edges:") + " " + Api.printEdges(edge_stack));
                        message = _t("Total weight: ") + tree_weight;
                        addLog(message);
                    }

                    addLog(string.Empty);

                    break;

                case algorithms.Kruskal:
                    // Nothing is in the tree before the first step, so the edges are grayed then.
                    if (node_stack.length == 0) grayEdges();

                    addLog(_t("Nodes in tree: ") + Api.printNodes(node_stack));

                    smallestEdge = null;
                    foreach (object edge_n in all_edges)
                    {
                        edge = (GameObject)edge_n;
                        
                        // Each step takes the lightest unused edge that does not join two nodes
                        // already connected by chosen edges. createsCycle runs only while there is
                        // no pick yet, or for an edge lighter than the current pick.
                        if (!Api.inArray(edge, edge_stack))
                        {
                            EdgeScript = (Edge)edge.GetComponent("Edge");
                            if (smallestEdge == null)
                            {
                                if (!createsCycle(EdgeScript.origin, EdgeScript.end, edge_stack)) {
                                    smallestEdge = edge;
                                }
                            }
                            else
                            {
                                EdgeScriptAux = (Edge)smallestEdge.GetComponent("Edge");
                                // Example with A-C 1, B-C 2 and A-B 4: the first two steps add A-C
                                // and B-C; then A-B would close a cycle, nothing is picked, and
                                // the run ends with weight 3.
                                if (EdgeScript.weight < EdgeScriptAux.weight && !createsCycle(EdgeScript.origin, EdgeScript.end, edge_stack))
                                {
                                    smallestEdge = edge;
                                }
                            }
                        }
                    }

                    if (smallestEdge != null)
                    {
                        edge_stack.Push(smallestEdge);
                        EdgeScript = (Edge)smallestEdge.GetComponent("Edge");

                        message = _t("Adding edge: ") + Api.getNodeLabel(EdgeScript.origin) + "-" + Api.getNodeLabel(EdgeScript.end);
                        addLog(message);

                        if (!Api.inArray(EdgeScript.origin, node_stack)) node_stack.Push(EdgeScript.origin);
                        if (!Api.inArray(EdgeScript.end, node_stack)) node_stack.Push(EdgeScript.end);

                        main.selectNode(EdgeScript.origin, colorLight, colorBold, false);
                        addLog(_t("Adding node: ") + Api.getNodeLabel(EdgeScript.origin));
                        main.selectNode(EdgeScript.end, colorLight, colorBold, false);
                        addLog(_t("Adding node: ") + Api.getNodeLabel(EdgeScript.end));

                        Api.selectEdge(smallestEdge, colorBold, false);
                    }
                    else
                    {
                        // In a disconnected graph the chosen edges form a forest, one tree per
                        // component.
                        finished = true;
                        addLog(_t("Finished"));

                        float tree_weight = 0;
                        foreach (object edge_n in edge_stack)
                        {
                            edge = (GameObject)edge_n;
                            EdgeScript = (Edge)edge.GetComponent("Edge");
                            tree_weight += EdgeScript.weight;
                        }

                        addLog(_t("Tree/forest edges:") + " " + Api.printEdges(edge_stack));
                        message = _t("Total weight: ") + tree_weight;
                        addLog(message);
                    }

                    addLog(string.Empty);

                    break;

                case algorithms.Bridges:
                    if (!finished)
                    {
                        // First step: gray all edges; the extra increment keeps this from running
                        // again.
                        if (step == 1)
                        {
                            grayEdges();

                            step++;
                        }

                        // Replay: runs queued commands up to and including the next 'next' marker,
                        // so each step shows one event of the DFS recorded in init.
                        if (preAlgorithm.length > 0)
                        {
                            message = _t("Labeling nodes");
                            string instruction = string.Empty;
                            while (true)
                            {
                                instruction = (string)preAlgorithm.Shift();
                                if (instruction != "next") doPreproces(instruction);
                                if (instruction == "next") break;
                            }
                        }
                        else
                        {
                            // The queue is empty, and edge_stack holds every bridge doBridgesDFS
                            // found.
                            if (edge_stack.length > 0)
                            {
                                addLog(_t("Bridge edges:") + " " + Api.printEdges(edge_stack));
                            }
                            else
                            {
                                addLog(_t("No bridge edges were found"));
                            }
                            Api.hideCustomLabels();
                            finished = true;
                            message = _t("Finished");
                            addLog(_t("Finished"));
                        }
                    }

                    addLog(string.Empty);
                    break;

                case algorithms.Articulation:
                    if (!finished)
                    {
                        // First step: gray all nodes so that found points stand out in bold.
                        if (step == 1)
                        {
                            foreach (object node_n in nodes)
                            {
                                node = (GameObject)node_n;
                                main.selectNode(node, colorGray, Color.white, false);
                            }
                            step++;
                        }

                        if (preAlgorithm.length > 0)
                        {
                            message = _t("Labeling nodes");
                            string instruction = string.Empty;
                            while (true)
                            {
                                instruction = (string)preAlgorithm.Shift();
                                if (instruction != "next") doPreproces(instruction);
                                if (instruction == "next") break;
                            }
                        }
                        else
                        {
                            // node_stack holds the articulation points doArticulationDFS found.
                            if (node_stack.length > 0)
                            {
                                addLog(_t("Articulation points") + ": " + Api.printNodes(node_stack));
                            }
                            else
                            {
                                addLog(_t("No articulation points were found"));
                            }
                            Api.hideCustomLabels();
                            finished = true;
                            message = _t("Finished");
                            addLog(_t("Finished"));
                        }
                    }

                    addLog(string.Empty);
                    break;

                case algorithms.Eulerian:
                    // A single node is reported as not Eulerian.
                    if (nodes.length == 1)
                    {
                        finished = true;
                        message = _t("Finished") + " - " + _t("The graph is NOT Eulerian");
                        addLog(message);
                    }
                    else
                    {
                        // node_stack.length counts the nodes examined, so it also indexes the next
                        // node in list order.
                        node = (GameObject)nodes[node_stack.length];
                        main.selectNode(node, colorBold, Color.white, false);
                        node_stack.Push(node);

                        NodeScript = (Node)node.GetComponent("Node");
                        Api.setCustomLabel(node, _t("Degree = ") + NodeScript.degree);
                        // An odd degree ends the test negatively; once every node has been found
                        // even, the graph is Eulerian, since init already required it to be
                        // connected.
                        if (NodeScript.degree % 2 != 0)
                        {
                            finished = true;
                            addLog(_t("Node") + " " + Api.getNodeLabel(node) + " " + _t("has an odd degree") + " (" + NodeScript.degree + ")");
                            message = _t("Finished") + " - " + _t("The graph is NOT Eulerian");
                            addLog(message);
                        }
                        else
                        {
                            message = _t("Node") + " " + Api.getNodeLabel(node) + " " + _t("has an even degree") + " (" + NodeScript.degree + ")";
                            addLog(message);

                            if (node_stack.length == nodes.length)
                            {
                                finished = true;
                                message = _t("Finished") + " - " + _t("The graph is Eulerian");
                                addLog(message);
                            }
                        }

                    }
                    addLog(string.Empty);
                    break;

                case algorithms.Semi_eulerian:
                    // Example: degrees 2, 3, 3, 2 give two odd nodes, so the graph is
                    // semi-Eulerian. A third odd node stops the test early; any count other than
                    // two at the end means not semi-Eulerian.
                    node = (GameObject)nodes[node_stack.length];
                    main.selectNode(node, colorBold, Color.white, false);
                    node_stack.Push(node);

                    NodeScript = (Node)node.GetComponent("Node");

                    Api.setCustomLabel(node, _t("Degree = ") + NodeScript.degree);
                    if (NodeScript.degree % 2 != 0)
                    {
                        odd_degrees++;
                        message = _t("Node") + " " + Api.getNodeLabel(node) + " " + _t("has an odd degree") + " (" + NodeScript.degree + ")";
                        addLog(message);
                    }
                    else
                    {
                        message = _t("Node") + " " + Api.getNodeLabel(node) + " " + _t("has an even degree") + " (" + NodeScript.degree + ")";
                        addLog(message);
                    }
                    addLog(_t("Nodes with odd degree: ") + odd_degrees);

                    if (node_stack.length == nodes.length)
                    {
                        if (odd_degrees != 2)
                        {
                            finished = true;
                            message = _t("Finished") + " - " + _t("The graph is NOT semi-Eulerian");
                            addLog(message);
                        }
                        else
                        {
                            finished = true;
                            message = _t("Finished") + " - " + _t("The graph is semi-Eulerian");
                            addLog(message);
                        }
                    }
                    else if (odd_degrees > 2)
                    {
                        finished = true;
                        message = _t("Finished") + " - " + _t("The graph is NOT semi-Eulerian");
                        addLog(message);
                    }

                    addLog(string.Empty);
                    break;

                case algorithms.Tarjan_components:
                    if (!finished)
                    {
                        if (step == 1)
                        {
                            foreach (object node_n in nodes)
                            {
                                node = (GameObject)node_n;
                                main.selectNode(node, colorGray, Color.white, false);
                            }
                            step++;
                        }

                        if (preAlgorithm.length > 0)
                        {
                            message = _t("Labeling nodes");
                            string instruction = string.Empty;
                            while (true)
                            {
                                instruction = (string)preAlgorithm.Shift();
                                if (instruction != "next") doPreproces(instruction);
                                if (instruction == "next") break;
                            }
                        }
                        else
                        {
                            // Component colors stay on the nodes after the labels are hidden.
                            Api.hideCustomLabels();
                            finished = true;
                            message = _t("Finished");
                            addLog(_t("Finished"));
                        }
                    }

                    addLog(string.Empty);
                    break;

                case algorithms.Complete:
                    // Every node has been examined and had n-1 neighbours, or the graph has a
                    // single node.
                    if (node_stack.length == nodes.length || nodes.length == 1)
                    {
                        main.unselectAllNodes();
                        main.unselectAllEdges();
                        finished = true;
                        addLog(_t("All nodes are connected between them"));
                        message = _t("Finished") + " - " + _t("The graph is complete");
                        addLog(message);
                    }
                    else
                    {
                        main.unselectAllNodes();
                        grayEdges();

                        // One node per step, in list order: its edges are highlighted and its
                        // neighbours shaded; edge_stack is reused here only for that highlighting.
                        node = (GameObject)nodes[node_stack.length];
                        main.selectNode(node, colorBold, Color.white, false);
                        node_stack.Push(node);
                        edge_stack = Api.getNodeEdges(node);
                        foreach (object edge_n in edge_stack)
                        {
                            edge = (GameObject)edge_n;
                            Api.selectEdge(edge, colorBold, false);
                        }

                        Array adjacents = Api.getAdjacentNodes(node, main.settings_directed);
                        message = _t("Node ") + Api.getNodeLabel(node) + ", " + (adjacents.length) + " " + _t("neighbors");
                        addLog(message);

                        foreach (object adjacent_n in adjacents)
                        {
                            GameObject adjacent = (GameObject)adjacent_n;
                            main.selectNode(adjacent, colorLight, Color.white, false);
                        }

                        // In a complete graph with n nodes, each node has n-1 neighbours; with 4
                        // nodes each needs 3, and any shortfall ends the test.
                        if (adjacents.length != nodes.length - 1)
                        {
                            finished = true;
                            addLog(_t("This node is not connected to all remaining nodes"));
                            message = _t("Finished") + " - " + _t("The graph is NOT complete");
                            addLog(message);
                        }
                    }

                    break;

                case algorithms.Tree_center_unweighted:
                    // Leaf stripping: each step collects the remaining leaves, meaning nodes with
                    // exactly one unselected edge, together with that edge.
                    node_stack = new Array();
                    edge_stack = new Array();

                    // Push leaves to stack
                    foreach (object node_n in nodes)
                    {
                        node = (GameObject)node_n;
                        NodeScript = (Node)node.GetComponent("Node");

                        if (!NodeScript.selected)
                        {
                            Array edgesIn = Api.getUnselectedNodeEdges(node);
                            if (edgesIn.length == 1)
                            {
                                node_stack.Push(node);

                                foreach (object edge_n in edgesIn)
                                {
                                    GameObject edge_in = (GameObject)edge_n;
                                    edge_stack.Push(edge_in);
                                }
                            }
                        }
                    }

                    // The unselected nodes are what is left of the tree; once at most two remain,
                    // they are its center. The check comes before the cutting, so the step that
                    // finds the center removes nothing.
                    Array tree_center = Api.getAllUnselectedNodes();
                    if (tree_center.length <= 2)
                    {
                        finished = true;
                        message = _t("Tree center found") + ": " + Api.printNodes(tree_center);

                        main.unselectAllNodes();
                        main.unselectAllEdges();

                        foreach (object node_n in tree_center) {
                            node = (GameObject)node_n;
                            main.selectNode(node, colorBold, Color.white, false);
                        }

                        addLog(message);
                    } else
                    {
                        message = _t("Cutting tree leaves...");
                        addLog(message);

                        // Graying the leaves and their edges marks them selected, which removes
                        // them from the next step's leaf test. Example: path A-B-C-D-E loses A and
                        // E, then B and D, and C alone remains; a path of four ends with its two
                        // middle nodes.
                        foreach (object node_n in node_stack)
                        {
                            node = (GameObject)node_n;
                            main.selectNode(node, colorGray, Color.white, false);
                            addLog(_t("Cutting tree leaf") + " " + Api.getNodeLabel(node));
                        }

                        foreach (object edge_n in edge_stack)
                        {
                            edge = (GameObject)edge_n;
                            Api.selectEdge(edge, colorGray, false);
                        }
                    }

                    addLog(string.Empty);

                    break;

                case algorithms.Tree_center_weighted:
                    // One node per step: its eccentricity is computed, stored at its index and
                    // shown as a label.
                    if (node_stack.length > 0)
                    {
                        current_node = (GameObject)node_stack[0];
                        node_stack.Shift();

                        float eccentricity = Api.getEccentricity(current_node);
                        eccentricities[Api.getNodeIndex(current_node)] = eccentricity;
                        Api.setCustomLabel(current_node, string.Empty + eccentricity);

                        message = _t("Eccentricity of node") + " " + Api.getNodeLabel(current_node) + ": " + eccentricity;
                        addLog(message);
                    }
                    else
                    {
                        // Obtener el minimo
                        float min_eccentricity = eccentricities[0];
                        // After all nodes are done, the smallest eccentricity is found, and every
                        // node that has it belongs to the center.
                        for (i = 0; i < eccentricities.Length; i++)
                        {
                            if (eccentricities[i] < min_eccentricity)
                            {
                                min_eccentricity = eccentricities[i];
                            }
                        }

                        addLog(_t("Minimum eccentricity") + ": " + min_eccentricity);

                        // Resaltar los que tienen dicha Excentricidad
                        node_stack = new Array();
                        // Exact float equality is used, so only nodes with exactly the minimum are
                        // selected; the node that set the minimum always qualifies.
                        for (i = 0; i < eccentricities.Length; i++)
                        {
                            if (eccentricities[i] == min_eccentricity)
                            {
                                current_node = (GameObject)Api.getNodeByIndex(i);
                                main.selectNode(current_node, colorBold, Color.white, false);
                                node_stack.Push(current_node);
                            }
                        }

                        message = _t("Tree center found") + ": " + Api.printNodes(node_stack);
                        addLog(message);

                        finished = true;
                    }

                    addLog(string.Empty);

                    break;

                case algorithms.Tree_radius:
                    if (node_stack.length > 0)
                    {
                        current_node = (GameObject)node_stack[0];
                        node_stack.Shift();
                        
                        
                        float eccentricity = Api.getEccentricity(current_node);
                        eccentricities[Api.getNodeIndex(current_node)] = eccentricity;
                        Api.setCustomLabel(current_node, string.Empty + eccentricity);

                        message = _t("Eccentricity of node") + " " + Api.getNodeLabel(current_node) + ": " + eccentricity;
                        addLog(message);
                    } else
                    {
                        // Obtener el minimo
                        float min_eccentricity = eccentricities[0];
                        // The radius reported is the smallest stored eccentricity; for example,
                        // stored values 2, 1, 2 give a radius of 1.
                        for (i = 0; i < eccentricities.Length; i++)
                        {
                            if (eccentricities[i] < min_eccentricity)
                            {
                                min_eccentricity = eccentricities[i];
                            }
                        }

                        addLog(_t("Minimum eccentricity") + ": " + min_eccentricity);

                        message = _t("The tree radius is") + " " + min_eccentricity;
                        addLog(message);
                        
                        finished = true;
                    }

                    addLog(string.Empty);
                    
                    break;

                case algorithms.Tree_diameter:
                    if (node_stack.length > 0)
                    {
                        current_node = (GameObject)node_stack[0];
                        node_stack.Shift();


                        float eccentricity = Api.getEccentricity(current_node);
                        eccentricities[Api.getNodeIndex(current_node)] = eccentricity;
                        Api.setCustomLabel(current_node, string.Empty + eccentricity);

                        message = _t("Eccentricity of node") + " " + Api.getNodeLabel(current_node) + ": " + eccentricity;
                        addLog(message);
                    } else
                    {
                        // The diameter reported is the largest stored eccentricity; stored values
                        // 2, 1, 2 give 2.
                        float max_eccentricity = eccentricities[0];
                        for (i = 0; i < eccentricities.Length; i++)
                        {
                            if (eccentricities[i] > max_eccentricity)
                            {
                                max_eccentricity = eccentricities[i];
                            }
                        }

                        addLog(_t("Maximum eccentricity") + ": " + max_eccentricity);
                        
                        message = _t("The tree diameter is") + " " + max_eccentricity;
                        addLog(message);

                        finished = true;
                    }

                    addLog(string.Empty);
                    
                    break;


                case algorithms.Tree_centroid:
                    if (node_stack.length > 0)
                    {
                        current_node = (GameObject)node_stack[0];
                        node_stack.Shift();
                        
                        
                        // Same scheme as the center, using Api.getCentroidEccentricity; the nodes
                        // with the smallest value are reported as the centroid.
                        float eccentricity = Api.getCentroidEccentricity(current_node);
                        eccentricities[Api.getNodeIndex(current_node)] = eccentricity;
                        Api.setCustomLabel(current_node, string.Empty + eccentricity);

                        message = _t("Weight of node") + " " + Api.getNodeLabel(current_node) + ": " + eccentricity;
                        addLog(message);
                    } else
                    {
                        // Obtener el minimo
                        float min_eccentricity = eccentricities[0];
                        for (i = 0; i < eccentricities.Length; i++)
                        {
                            if (eccentricities[i] < min_eccentricity)
                            {
                                min_eccentricity = eccentricities[i];
                            }
                        }

                        addLog(_t("Minimum weight") + ": " + min_eccentricity);

                        // Resaltar los que tienen dicha Excentricidad
                        node_stack = new Array();
                        for (i = 0; i < eccentricities.Length; i++)
                        {
                            if (eccentricities[i] == min_eccentricity)
                            {
                                current_node = (GameObject)Api.getNodeByIndex(i);
                                main.selectNode(current_node, colorBold, Color.white, false);
                                node_stack.Push(current_node);
                            }
                        }

                        message = _t("Tree centroid found") + ": " + Api.printNodes(node_stack);
                        addLog(message);

                        finished = true;
                    }

                    addLog(string.Empty);
                    break;

                case algorithms.Complement:
                    // First step: gray every existing edge; these original edges stay selected and
                    // are deleted at the end.
                    if (step == 1)
                    {
                        grayEdges();
                        Debug.Log(node_stack.length);
                    }

                    if (node_stack.length > 0)
                    {
                        current_node = (GameObject)node_stack.Shift();
                        main.selectNode(current_node, colorBold, Color.white, false);
                        message = _t("Current node: ") + Api.getNodeLabel(current_node);
                        addLog(message);

                        bool createdEdges = false;
                        foreach (object node_n in nodes)
                        {
                            node = (GameObject)node_n;
                            // Edges are added only between distinct nodes not already joined. The
                            // original edges still exist until the last step, so Api.edgeExists
                            // keeps their pairs from getting a new edge.
                            if (node != current_node && !Api.edgeExists(current_node, node))
                            {
                                main.createEdge(current_node, node, 1f, string.Empty, false);
                                message = _t("New edge") + ": " + Api.getNodeLabel(current_node) + "-" + Api.getNodeLabel(node);
                                addLog(message);
                                createdEdges = true;
                            }
                        }

                        if (!createdEdges)
                        {
                            message = _t("Done");
                            addLog(message);
                        }
                    }
                    else
                    {
                        main.unselectAllNodes();
                        // Last step: removes every edge whose selected flag is set, which the
                        // first-step graying gave to the original edges. all_edges was fetched at
                        // the start of this call, so it also includes the edges added in earlier
                        // steps.
                        foreach (object edge_n in all_edges)
                        {
                            edge = (GameObject)edge_n;
                            EdgeScript = (Edge)edge.GetComponent("Edge");
                            if (EdgeScript.selected)
                            {
                                main.removeEdge(edge);
                            }
                        }

                        finished = true;
                        message = _t("Finished");
                        addLog(message);
                    }

                    break;
                    

                case algorithms.Fleury:
                    if (!finished)
                    {
                        // First step: clears the removed flag that doFleury set on edges while
                        // computing the walk in init.
                        if (step == 1)
                        {
                            foreach (object edge_n in all_edges)
                            {
                                edge = (GameObject)edge_n;
                                EdgeScript = (Edge)edge.GetComponent("Edge");
                                EdgeScript.removed = false;
                            }
                            step++;
                        }

                        if (preAlgorithm.length > 0)
                        {
                            message = _t("Exploring graph...");
                            string instruction = string.Empty;
                            while (true)
                            {
                                instruction = (string)preAlgorithm.Shift();
                                if (instruction != "next") doPreproces(instruction);
                                if (instruction == "next") break;
                            }
                        }
                        else
                        {
                            main.unselectAllNodes();
                            if (Api.isEulerian())
                            {
                                addLog(_t("Eulerian cycle") + ": " + eulerian_path_cycle);
                            } else
                            {
                                addLog(_t("Eulerian path") + ": " + eulerian_path_cycle);
                            }
                            Api.hideCustomLabels();
                            finished = true;
                            message = _t("Finished");
                            addLog(_t("Finished"));
                        }
                    }

                    addLog(string.Empty);
                    break;

                default:
                    break;

            }

            // Counted only while the run is not finished.
            step++;
            update_log = true;
        }
    }

    /// <summary>
    /// Executes one queued command of the form name;arg1;arg2. 'message' and 'log' take text,
    /// 'setCustomLabel' a node index and label, 'selectEdge' an edge name, 'selectNode' a node
    /// index, 'colorNode' a node index and palette index, and 'unselectAllNodes' nothing.
    /// Unrecognized names are ignored.
    /// </summary>
    public virtual void doPreproces(string command)
    {
        // Fields are split at every ';', so text after a second semicolon in a message or label is
        // dropped.
        string[] split_command = command.Split(';');
        GameObject node, edge;
        if (split_command[0] == "message") message = split_command[1];
        else if (split_command[0] == "log") addLog(split_command[1]);
        else if (split_command[0] == "setCustomLabel")
        {
            node = (GameObject)Api.getNodeByIndex(int.Parse(split_command[1]));
            Api.setCustomLabel(node, split_command[2]);
        }
        else if (split_command[0] == "selectEdge")
        {
            edge = (GameObject)Api.getEdgeByName(split_command[1]);
            Api.selectEdge(edge, colorBold, false);
        }
        else if (split_command[0] == "selectNode")
        {
            node = (GameObject)Api.getNodeByIndex(int.Parse(split_command[1]));
            main.selectNode(node, colorBold, Color.white, false);
        }
        else if (split_command[0] == "colorNode")
        {
            node = (GameObject)Api.getNodeByIndex(int.Parse(split_command[1]));
            // The palette index is the component number assigned by doTarjanComponents, or 0 for
            // Fleury's current node.
            main.selectNode(node, (Color)colors[int.Parse(split_command[2])], Color.white, false);
        }
        else if (split_command[0] == "unselectAllNodes")
        {
            main.unselectAllNodes();
        }
    }

    /// <summary>
    /// Draws every edge in colorGray as a backdrop before an algorithm highlights the edges it
    /// chooses.
    /// </summary>
    public virtual void grayEdges()
    {
        Array edges = Api.getAllEdges();
        GameObject edge;
        foreach (object edge_n in edges)
        {
            edge = (GameObject)edge_n;
            Api.selectEdge(edge, colorGray, false);
        }
    }

    /// <summary>
    /// Recursive DFS from node index u that computes discovery and low times and queues all output
    /// in preAlgorithm instead of showing it. Recursion goes as deep as the longest DFS path.
    /// </summary>
    public virtual void doArticulationDFS(int u)
    {
        GameObject u_node = (GameObject)Api.getNodeByIndex(u);

        int children = 0;
        visited[u] = true;
        disc[u] = time;
        low[u] = time;
        time++;

        // Each visit queues a status message, a log line, the node's disc/low label and a 'next'
        // marker, which together make one replay step.
        preAlgorithm.Push("message;" + _t("Current node: ") + Api.getNodeLabel(u_node));
        preAlgorithm.Push("log;" + _t("Current node: ") + Api.getNodeLabel(u_node));
        preAlgorithm.Push("setCustomLabel;" + u + ";" + "disc = " + disc[u] + ", low = " + low[u]);
        preAlgorithm.Push("next");

        Array adjacentNodesArray = Api.getAdjacentNodes(u_node, false);
        for (int i = 0; i < adjacentNodesArray.length; i++)
        {
            GameObject adjacent_temp = (GameObject)adjacentNodesArray[i];
            int adjacent = Api.getNodeIndex(adjacent_temp);

            // Tree edge: recurse, then let the child's low time lower u's.
            if (!visited[adjacent])
            {
                children++;
                parent[adjacent] = u;
                doArticulationDFS(adjacent);

                low[u] = Api.minInt(low[u], low[adjacent]);

                bool push = false;

                // A DFS root is an articulation point when it has more than one DFS child;
                // children counts only neighbours first reached from u.
                if ((int)parent[u] == -1 && children > 1)
                {
                    push = true;
                    preAlgorithm.Push("log;" + _t("Node") + " " + Api.getNodeLabel(u_node) + " " + _t("is root of DFS and has two or more children"));
                }

                // A non-root u is one when some child's subtree cannot reach above u, that is
                // low[child] >= disc[u]. Example: path A-B-C from A gives disc 0, 1, 2; C lowers
                // its low to 1 through B, and since low[C] = 1 >= disc[B] = 1, B is reported,
                // while A has only one child and is not.
                if ((int)parent[u] != -1 && low[adjacent] >= disc[u])
                {
                    push = true;
                    preAlgorithm.Push("log;" + _t("Node") + " " + Api.getNodeLabel(u_node) + " " + _t("is not DFS root and low(children) > disc(node)"));
                }

                // A node is reported once, even if several of its children qualify.
                if (push && !Api.inArray(u_node, node_stack))
                {
                    node_stack.Push(u_node);
                    preAlgorithm.Push("message;" + _t("Articulation point found"));
                    preAlgorithm.Push("log;" + _t("Articulation point found"));
                    preAlgorithm.Push("selectNode;" + u);
                    preAlgorithm.Push("next");
                }
            }
            else
            {
                // Any already-visited neighbour, the DFS parent included, caps low[u] at that
                // neighbour's discovery time.
                low[u] = Api.minInt(low[u], disc[adjacent]);
                preAlgorithm.Push("message;" + _t("Updating low of node: ") + Api.getNodeLabel(u_node));
                preAlgorithm.Push("log;" + _t("Updating low of node: ") + Api.getNodeLabel(u_node));
                preAlgorithm.Push("setCustomLabel;" + u + ";" + "disc = " + disc[u] + ", low = " + low[u]);
                preAlgorithm.Push("next");
            }
        }
    }

    /// <summary>
    /// Recursive DFS from node index u that computes disc and low; bridges go to edge_stack and the
    /// trace to preAlgorithm. Unvisited nodes have disc -1.
    /// </summary>
    public virtual void doBridgesDFS(int u)
    {
        disc[u] = time;
        low[u] = time;
        time++;

        GameObject u_node = (GameObject)Api.getNodeByIndex(u);

        preAlgorithm.Push("message;" + _t("Current node: ") + Api.getNodeLabel(u_node));
        preAlgorithm.Push("log;" + _t("Current node: ") + Api.getNodeLabel(u_node));
        preAlgorithm.Push("setCustomLabel;" + u + ";" + "disc = " + disc[u] + ", low = " + low[u]);
        preAlgorithm.Push("next");

        Array adjacentNodesArray = Api.getAdjacentNodes(u_node, false);
        for (int i = 0; i < adjacentNodesArray.length; i++)
        {
            GameObject adjacent_temp = (GameObject)adjacentNodesArray[i];
            int adjacent = Api.getNodeIndex(adjacent_temp);

            // Unvisited neighbour: tree edge, so recurse and pull the child's low time into u's.
            if (disc[adjacent] == -1)
            {
                parent[adjacent] = u;
                doBridgesDFS(adjacent);
                low[u] = Api.minInt(low[u], low[adjacent]);

                // If the child's subtree cannot reach u or above without this edge, the edge is a
                // bridge. Example: for a single edge A-B, A gets disc 0, and B's only neighbour is
                // its parent, so low[B] = 1 > 0 and A-B is a bridge; in a triangle the back edge
                // lowers low to 0 and no bridge is found.
                if (low[adjacent] > disc[u])
                {
                    GameObject child_node = (GameObject)Api.getNodeByIndex(adjacent);
                    GameObject edge = Api.getFirstEdgeBetween(u_node, child_node);
                    if (edge != null && !Api.inArray(edge, edge_stack))
                    {
                        Edge edge_script = (Edge)edge.GetComponent("Edge");
                        // When multi_total is not 1, the pair is logged as a multi-edge and not
                        // reported, since the other parallel edges still join the two nodes.
                        if (edge_script.multi_total == 1)
                        {
                            edge_stack.Push(edge);
                            preAlgorithm.Push("log;" + "low(" + Api.getNodeLabel(child_node) + ") > disc(" + Api.getNodeLabel(u_node) + ")");
                            preAlgorithm.Push("message;" + _t("Bridge edge found"));
                            preAlgorithm.Push("log;" + _t("Bridge edge found"));
                            preAlgorithm.Push("selectEdge;" + edge.name);
                            preAlgorithm.Push("next");
                        }
                        else
                        {
                            preAlgorithm.Push("log;" + Api.getNodeLabel(child_node) + "-" + Api.getNodeLabel(u_node) + " " + _t("is a multi-edge and can't be a bridge"));
                            preAlgorithm.Push("next");
                        }
                    }
                }
            }
            else if (adjacent != (int)parent[u])
            {
                // Back edge to a visited node other than the parent; skipping the parent keeps the
                // tree edge itself from lowering low.
                low[u] = Api.minInt(low[u], disc[adjacent]);
                preAlgorithm.Push("message;" + _t("Updating low of node: ") + Api.getNodeLabel(u_node));
                preAlgorithm.Push("log;" + _t("Updating low of node: ") + Api.getNodeLabel(u_node));
                preAlgorithm.Push("setCustomLabel;" + u + ";" + "disc = " + disc[u] + ", low = " + low[u]);
                preAlgorithm.Push("next");
            }
        }

        // Hides the loading indicator after each visit; init hides it again afterwards.
        main.showLoading = false;
    }

    /// <summary>
    /// Tarjan's strongly connected components. node_stack holds visited nodes whose component is
    /// not known yet. A node whose low equals its disc is the root of a component, which is popped
    /// off the stack down to that node.
    /// </summary>
    public virtual void doTarjanComponents(int u)
    {
        GameObject u_node = (GameObject)Api.getNodeByIndex(u);

        visited[u] = true;
        disc[u] = time;
        low[u] = time;
        time++;
        node_stack.Push(u_node);

        preAlgorithm.Push("message;" + _t("Current node: ") + Api.getNodeLabel(u_node));
        preAlgorithm.Push("log;" + _t("Current node: ") + Api.getNodeLabel(u_node));
        preAlgorithm.Push("setCustomLabel;" + u + ";" + "disc = " + disc[u] + ", low = " + low[u]);
        preAlgorithm.Push("next");

        Array adjacentNodesArray = Api.getAdjacentNodes(u_node, true);
        for (int i = 0; i < adjacentNodesArray.length; i++)
        {
            GameObject adjacentNode = (GameObject)adjacentNodesArray[i];
            int adjacentIndex = Api.getNodeIndex(adjacentNode);

            if (disc[adjacentIndex] == -1)
            {
                doTarjanComponents(adjacentIndex);
                low[u] = Api.minInt(low[u], low[adjacentIndex]);
            }
            else if (Api.inArray(adjacentNode, node_stack))
            {
                // A neighbour still on the stack belongs to the component being built, so its
                // discovery time can lower low[u]; neighbours already assigned to a finished
                // component are ignored.
                low[u] = Api.minInt(low[u], disc[adjacentIndex]);
            }
        }

        // Example: A's neighbour is B and B's are A and C, DFS from A. C has no way back, so {C}
        // is popped first with palette index 0. B reaches A on the stack, so low[B] = 0, and A
        // then pops {B, A} with index 1.
        if (low[u] == disc[u])
        {
            Array stack_temp = new Array();
            while (true)
            {
                GameObject w = (GameObject)node_stack.Pop();
                int w_index = Api.getNodeIndex(w);
                stack_temp.Push(w);
                // Each popped node is queued for coloring with the component's palette index.
                preAlgorithm.Push("colorNode;" + w_index + ";" + strong_components);
                if (w_index == u) break;
            }

            preAlgorithm.Push("message;" + _t("Component found"));
            preAlgorithm.Push("log;" + _t("Component found") + ": " + Api.printNodes(stack_temp));
            preAlgorithm.Push("next");

            strongly_connected_components.Push(stack_temp);
            strong_components++;
        }
    }

    /// <summary>
    /// Recursive Fleury walk from node index u: for each neighbour, in the order listed when the
    /// call starts, takes the edge when fleuryIsValidNextEdge allows it, marks it removed, appends
    /// it to eulerian_path_cycle and continues from that neighbour. The entire walk is computed
    /// here and queued in preAlgorithm for replay.
    /// </summary>
    public virtual void doFleury(int u)
    {
        Array nodesArray = Api.getAllNodes();
        GameObject u_node = (GameObject)Api.getNodeByIndex(u);
        Edge edgeTemp = null;
        string message_edge = null;

        // Before exploring, u alone is shown in palette color 0.
        preAlgorithm.Push("log;" + _t("Exploring adjacents of node") + " " + Api.getNodeLabel(u_node));
        preAlgorithm.Push("unselectAllNodes");
        preAlgorithm.Push("colorNode;" + u + ";" + 0);
        
        Array adjacentNodesArray = Api.getAdjacentNodes(u_node, false);
        if (adjacentNodesArray.length > 0)
        {
            for (int i = 0; i < adjacentNodesArray.length; i++)
            {
                GameObject adjacent_temp = (GameObject)adjacentNodesArray[i];
                int adjacent = Api.getNodeIndex(adjacent_temp);
                // Each later neighbour is checked only after the walk from an earlier one has
                // returned, so the check sees the removed flags set in the meantime.
                if (fleuryIsValidNextEdge(u, adjacent))
                {
                    GameObject edge = Api.getFirstEdgeBetween(u_node, adjacent_temp);
                    if (eulerian_path_cycle != string.Empty) eulerian_path_cycle += ", ";
                    eulerian_path_cycle += Api.getNodeLabel(u_node) + "-" + Api.getNodeLabel(adjacent_temp);
                    edgeTemp = (Edge)edge.GetComponent("Edge");
                    // Marks the taken edge removed; the first step of next clears these flags
                    // again.
                    edgeTemp.removed = true;

                    message_edge = _t("Adding edge") + " " + Api.getNodeLabel(u_node) + "-" + Api.getNodeLabel(adjacent_temp);
                    preAlgorithm.Push("message;" + message_edge);
                    preAlgorithm.Push("log;" + message_edge);
                    preAlgorithm.Push("selectEdge;" + edge.name);
                    preAlgorithm.Push("next");

                    doFleury(adjacent);
                }
            }
        }
        else
        {
            // A node with no listed neighbours ends this branch of the walk.
            preAlgorithm.Push("message;" + _t("No more adjacents were found"));
            preAlgorithm.Push("log;" + _t("No more adjacents were found"));
            preAlgorithm.Push("next");
        }
    }

    /// <summary>
    /// Fleury's rule for edge (u, v): take it if v is u's only neighbour, otherwise only if it does
    /// not act as a bridge of what remains. The reason is logged to preAlgorithm.
    /// </summary>
    public virtual bool fleuryIsValidNextEdge(int u, int v)
    {
        Array nodesArray = Api.getAllNodes();
        GameObject u_node = (GameObject)Api.getNodeByIndex(u);
        GameObject v_node = (GameObject)Api.getNodeByIndex(v);
        int count1, count2, count;
        Edge edgeTemp = null;

        Array adjacentsArray = Api.getAdjacentNodes(u_node, false);
        if (adjacentsArray.length == 1 && (GameObject)adjacentsArray[0] == v_node)
        {
            /*
             * Hay solo una arista a seguir, a fuerzas hay que tomarla
             */
            preAlgorithm.Push("log;" + _t("There is only one remaining choice from") + " " + Api.getNodeLabel(u_node) + ": " + Api.getNodeLabel(u_node) + "-" + Api.getNodeLabel(v_node));
            return true;
        }


        // Para arista (u,v), comrpueba si es elemento de bisagra
        // 1. Cuenta los nodos que puedes visitar con healthy para ida y vuelta
        // 2. Elimina la arista (u,v) 
        // 3. Cuenta los nodos que puedes visitar en el segundo recorrido sin usar la arista
        // 4. Si es menor entonces si

        for (count = 0; count < nodesArray.length; count++) visited[count] = false;
        // Counts the nodes reachable from u, after clearing visited because fleuryDFSCount leaves
        // its marks there.
        count1 = fleuryDFSCount(u);

        GameObject first_edge = Api.getFirstEdgeBetween(u_node, v_node);
        // No edge between the pair means the move is rejected.
        if (!first_edge)         
            return false;

        edgeTemp = (Edge)first_edge.GetComponent("Edge");
        // The second count is taken with the first edge between u and v flagged removed; the flag
        // is cleared right afterwards, so the graph is unchanged for the caller.
        edgeTemp.removed = true;

        for (count = 0; count < nodesArray.length; count++) visited[count] = false;
        count2 = fleuryDFSCount(u);

        edgeTemp.removed = false;

        // Fewer reachable nodes without the edge mean it acts as a bridge. Example: if u reaches 5
        // nodes, but only 2 once u-v is flagged, u-v is skipped in favour of another edge.
        if (count1 > count2)
        {
            preAlgorithm.Push("log;" + Api.getNodeLabel(u_node) + "-" + Api.getNodeLabel(v_node) + " " + _t("acts as a bridge, let's check the other edges"));

            return false;
        }
        else
        {
            preAlgorithm.Push("log;" + Api.getNodeLabel(u_node) + "-" + Api.getNodeLabel(v_node) + " " + _t("is not a bridge, we can choose it"));
        }

        return true;
    }

    /// <summary>
    /// Recursive count of the not-yet-visited nodes reachable from u, u included; it marks each
    /// node visited, so callers reset visited first. Example: path A-B-C from A counts 1 + (1 + 1)
    /// = 3.
    /// </summary>
    public virtual int fleuryDFSCount(int u)
    {
        GameObject u_node = (GameObject)Api.getNodeByIndex(u);

        visited[u] = true;
        int count = 1; // Contador de adyacentes 
        Array adjacentNodesArray = Api.getAdjacentNodes(u_node, false);
        for (int i = 0; i < adjacentNodesArray.length; i++)
        {
            GameObject adjacent_temp = (GameObject)adjacentNodesArray[i];
            int adjacent = Api.getNodeIndex(adjacent_temp);
            if (!visited[adjacent])
            {
                count += fleuryDFSCount(adjacent);
            }
        }
        return count;
    }

    /// <summary>
    /// Reads the edge's selected flag through the shared EdgeScript field, overwriting whatever it
    /// held.
    /// </summary>
    public virtual bool edgeIsSelected(GameObject edge)
    {
        EdgeScript = (Edge)edge.GetComponent("Edge");
        return EdgeScript.selected;
    }

    /// <summary>
    /// Reads the current color of the edge's line, also overwriting EdgeScript.
    /// </summary>
    public virtual Color getEdgeColor(GameObject edge)
    {
        EdgeScript = (Edge)edge.GetComponent("Edge");
        return EdgeScript.line.color;
    }

    /// <summary>
    /// Appends a line, dropping the oldest first once more than 200 are stored, so the log holds at
    /// most 201 lines.
    /// </summary>
    public virtual void addLog(string message)
    {
        if (log.length > 200) log.Shift();
        log.push(message);
    }

    /// <summary>
    /// OnGUI can run several times per frame; the flag limits the rebuild to once per change.
    /// </summary>
    public virtual void OnGUI()
    {
        if (update_log) updateLog();
    }

    /// <summary>
    /// Rebuilds the whole text from the log each time; the text starts with a blank line, and each
    /// entry ends with a newline.
    /// </summary>
    public virtual void updateLog()
    {
        RectTransform rt = (RectTransform)textLog.GetComponent(typeof(RectTransform));
        var string_log = string.Empty;
        for (int i = 0; i < log.length; i++)
        {
            string_log += log[i] + "\n";
        }
        textLog.text = "\n" + string_log ;
        scrollBar.value = 0;
        // The text height follows its preferred height, so the scroll area covers every line.
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, textLog.preferredHeight);
        update_log = false;
    }

    public virtual void Main()
    {
    }
}
