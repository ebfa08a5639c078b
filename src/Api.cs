/*
 * Static helpers for a graph editor whose nodes and edges are scene GameObjects tagged "Node" and
 * "Edge", each carrying a Node or Edge component. Most queries start from getAllNodes or
 * getAllEdges, which re-scan the scene on every call and drop objects marked removed. Nodes are
 * matched by name throughout, so names must be unique, and getMultiOffset also needs them to parse
 * as integers. Graph analysis (degrees, components, Euler checks, tree test, eccentricity) walks
 * these lists, while drawing turns node positions into Vectrosity lines through getEdgeCoords,
 * getArrowCoords and getMultiOffset. Static fields hold the shared state: the cached line
 * material, the grid lines and grid anchor, and the back-button debounce time.
 */
using System;

[System.Serializable]
public class Api : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Z coordinate for edge lines, arrows and edge labels. Every edge geometry method flattens
    /// node positions onto this depth, so edges sit apart from node borders at z -1 and grid lines
    /// at z 2.
    /// </summary>
    private static float edge_depth = 5.0F;
    /// <summary>
    /// Computed once, when the type is first initialised, as 0.2 percent of Screen.width at that
    /// moment. For example, a 1000-pixel-wide screen gives a thickness of 2. It is not recomputed
    /// if the screen size changes later.
    /// </summary>
    [System.NonSerialized] static float line_thickness = widthp(0.2F);
    /// <summary>
    /// Holds the grid's VectorLine objects so drawGrid can destroy them later. A length of zero is
    /// what drawGrid treats as "grid not built".
    /// </summary>
    private static UnityScript.Lang.Array grid = new UnityScript.Lang.Array();
    /// <summary>
    /// Camera position when the grid was last built. drawGrid compares the current camera position
    /// against it to decide whether the grid must be rebuilt.
    /// </summary>
    private static UnityEngine.Vector3 grid_position = new UnityEngine.Vector3(0.0F,0.0F,0.0F);
    /// <summary>
    /// Spacing shared by snapToGrid and drawGrid, so snapped nodes land exactly on drawn grid
    /// lines.
    /// </summary>
    private static int grid_size = 3;
    /// <summary>
    /// Time.time of the last accepted escape press. It starts at 0, so the first press after 0.2
    /// seconds of play is accepted.
    /// </summary>
    private static float hardware_back_time;

	// Use this for initialization
	public virtual void Start()
	{
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
	}

    /// <summary>
    /// Shared material for every Vectrosity line. It stays null until getLineMaterial first loads
    /// it.
    /// </summary>
    [System.NonSerialized] static UnityEngine.Material materialVectrosity;

    //Metodos dibujo lineas
    public static UnityEngine.Material getLineMaterial()
    {
        // Resources.Load returns null when the asset is missing. In that case the cache stays null
        // and the load is retried on every call.
        if (materialVectrosity == null)
            materialVectrosity = UnityEngine.Resources.Load("MaterialVectrosity") as UnityEngine.Material;

        return materialVectrosity;
    }
    /// <summary>
    /// Converts a percentage of screen width into pixels. For example, p = 0.2 on a 1280-pixel
    /// screen gives 0.2 * 1280 / 100 = 2.56.
    /// </summary>
    public static float widthp(float p)
    {
        return (((p) * UnityEngine.Screen.width)/100);
    }
    //Metodos GRAFO Y NODOS
    public static string _t(string text)
    {
        // Concatenating with an empty string turns a null from Localizer.t into "" rather than
        // null.
        return Localizer.t(text) + string.Empty;
    }
    /// <summary>
    /// Shows the node's custom_label text and its custom_background. Both children must exist, and
    /// the label must carry a TextMesh.
    /// </summary>
    public static void setCustomLabel(UnityEngine.GameObject node, string text)
    {
        UnityEngine.Transform custom_label = node.transform.Find("custom_label");
        custom_label.GetComponent<UnityEngine.Renderer>().enabled = true;
        ((UnityEngine.TextMesh) custom_label.GetComponent(typeof(UnityEngine.TextMesh))).text = text;
        UnityEngine.Transform custom_background = node.transform.Find("custom_background");
        custom_background.GetComponent<UnityEngine.Renderer>().enabled = true;
        // The background widens with the text length while height and depth stay fixed. For
        // example, "ABC" gives 1.7 + 0.3 * 3 = 2.6.
        custom_background.transform.localScale = new UnityEngine.Vector3(1.7f + (0.3f * text.Length), 1.13f, 0.012f);
    }
    public static void hideCustomLabels()
    {
        // Only nodes returned by getAllNodes are visited, so labels on nodes marked removed stay
        // as they are.
        foreach (UnityEngine.GameObject node in getAllNodes())
        {
            hideCustomLabel(node);
        }
    }
    public static void hideCustomLabel(UnityEngine.GameObject node)
    {
        UnityEngine.Transform custom_label = node.transform.Find("custom_label");
        custom_label.GetComponent<UnityEngine.Renderer>().enabled = false;
        UnityEngine.Transform custom_background = node.transform.Find("custom_background");
        custom_background.GetComponent<UnityEngine.Renderer>().enabled = false;
    }
   
    /// <summary>
    /// Builds "(A, B, C)" from the node labels; an empty array gives "()". The first flag keeps a
    /// separator from appearing before the first label.
    /// </summary>
    public static string printNodes(UnityScript.Lang.Array nodes)
    {
        bool first = true;
        string text = "(";
        foreach (UnityEngine.GameObject node in nodes)
        {
            if (!first)
            {
                text += ", ";
            }
            text += getNodeLabel(node);
            first = false;
        }
        text += ")";
        return text;
    }
   
    /// <summary>
    /// Builds "A-B, B-C" with labels in origin-to-end order and no surrounding parentheses; an
    /// empty array gives an empty string.
    /// </summary>
    public static string printEdges(UnityScript.Lang.Array edges)
    {
        Edge arista = null;
        bool first = true;
        string text = string.Empty;
        foreach (UnityEngine.GameObject edge in edges)
        {
            arista = (Edge) edge.GetComponent("Edge");
            if (!first)
            {
                text += ", ";
            }
            text += getNodeLabel(arista.origin) + "-" + getNodeLabel(arista.end);
            first = false;
        }
        return text;
    }
    
    /// <summary>
    /// Reads the text of the child named node_label, falling back to "label error" when that child
    /// has no TextMesh.
    /// </summary>
    public static string getNodeLabel(UnityEngine.GameObject node)
    {
        UnityEngine.Transform node_label = node.transform.Find("node_label");
        if (node_label.GetComponent(typeof(UnityEngine.TextMesh)) == null)
        {
            return "label error";
        }
        return ((UnityEngine.TextMesh) node_label.GetComponent(typeof(UnityEngine.TextMesh))).text;
    }
    /// <summary>
    /// Returns the localized word for the flag, passed through _t.
    /// </summary>
    public static string yesNo(bool flag)
    {
        if (!flag)
        {
            return _t("No");
        }
        return _t("Yes");
    }

    //Obtenemos array de todas los arcos que estén relacionados con el nodo pasado como parámetro, independientemente de que sea el nodo de origen o final
    public static UnityScript.Lang.Array getNodeEdges(UnityEngine.GameObject node)
    {
        Edge arista = null;
        UnityScript.Lang.Array aristas = getAllEdges();
        UnityScript.Lang.Array res = new UnityScript.Lang.Array();
        foreach (UnityEngine.GameObject edge in aristas)
        {
            arista = (Edge) edge.GetComponent("Edge");
            // Comparison is by node name, so a self-loop matches once, and so does an edge whose
            // origin and end both carry this node's name.
            if (arista.origin.name == node.name || arista.end.name == node.name)
            {
                res.Push(edge);
            }
        }
        return res;
    }
    /// <summary>
    /// Keeps the edges from getNodeEdges whose Edge.selected is false, in the same order.
    /// </summary>
    public static UnityScript.Lang.Array getUnselectedNodeEdges(UnityEngine.GameObject node)
    {
        Edge arista = null;
        UnityScript.Lang.Array res = new UnityScript.Lang.Array();
        UnityScript.Lang.Array aristas = getNodeEdges(node);
        foreach (UnityEngine.GameObject edge in aristas)
        {
            arista = (Edge) edge.GetComponent("Edge");
            if (!arista.selected)
            {
                res.Push(edge);
            }
        }
        return res;
    }
    //Obtenemos array de todas los arcos que estén relacionados con el nodo pasado como como origen
    public static UnityScript.Lang.Array getNodeEdgesOut(UnityEngine.GameObject node)
    {
        Edge arista = null;
        UnityScript.Lang.Array aristas = getAllEdges();
        UnityScript.Lang.Array res = new UnityScript.Lang.Array();
        foreach (UnityEngine.GameObject edge in aristas)
        {
            arista = (Edge) edge.GetComponent("Edge");
            // Only the origin is checked, so self-loops on the node are included and incoming
            // edges are not.
            if (arista.origin.name == node.name)
            {
                res.Push(edge);
            }
        }
        return res;
    }
    /// <summary>
    /// Reports the degree values stored on each Node component rather than counting edges. An
    /// undirected graph gives text such as "2, 1, 1"; a directed one gives "(in,out)" pairs such as
    /// "(0,1), (1,0)".
    /// </summary>
    public static string getGraphDegrees(bool directed)
    {
        UnityScript.Lang.Array nodes = getAllNodes();
        Node node_details = null;
        string text = string.Empty;
        foreach (UnityEngine.GameObject node in nodes)
        {
            node_details = (Node) node.GetComponent("Node");
            // Testing for non-empty text works as a first-entry check because every appended entry
            // is itself non-empty.
            if (text != string.Empty)
            {
                text += ", ";
            }
            if (!directed)
            {
                text += node_details.degree;
            }
            else
            {
                text += "(" + node_details.indegree + "," + node_details.outdegree + ")";
            }
        }
        return text;
    }
    /// <summary>
    /// Walks depth-first from the node over the live edges, stamping each node it reaches with the
    /// distance of the node it came from plus the edge weight. It returns the largest distance
    /// stamped, and it leaves the stamped distances on the Node components.
    /// </summary>
    public static float getEccentricity(UnityEngine.GameObject node)
    {
        UnityScript.Lang.Array nodes = getAllNodes();
        UnityEngine.GameObject node_1 = null;
        UnityEngine.GameObject node_2 = null;
        Node node_details = null;
        Edge arista = null;
        UnityScript.Lang.Array analyzed_edges = new UnityScript.Lang.Array();
        UnityScript.Lang.Array analyzed_nodes = new UnityScript.Lang.Array();
        UnityScript.Lang.Array stackNodes = new UnityScript.Lang.Array();
        float result = 0;
        // Every live node's distance is reset to 0 first, because the walk reads the current
        // node's stored distance and would otherwise start from values left by an earlier call.
        foreach (UnityEngine.GameObject nodo in nodes)
        {
            node_details = (Node) nodo.GetComponent("Node");
            node_details.distance = 0;
        }
        stackNodes.Push(node);
        // The top of stackNodes is the current node. Each pass takes at most one unused edge from
        // it; if none remains, the node is popped. The loop ends when the stack empties.
        while (true)
        {
            node_1 = (UnityEngine.GameObject) stackNodes[stackNodes.length - 1];
            node_details = (Node) node_1.GetComponent("Node");
            float distance = node_details.distance;
            UnityScript.Lang.Array res = getNodeEdges(node_1);
            bool move = false;
            foreach (UnityEngine.GameObject edge in res)
            {
                // Unity's implicit bool conversion is false for null or destroyed objects, so
                // those entries are skipped.
                if (edge && !inArray(edge, analyzed_edges))
                {
                    move = true;
                    analyzed_edges.Push(edge);
                    arista = (Edge) edge.GetComponent("Edge");
                    // Self-loops are marked analyzed but never move the walk or add distance.
                    if (arista.origin.name != arista.end.name)
                    {
                        if (arista.origin.name == node_1.name)
                        {
                            node_2 = arista.end;
                        }
                        else
                        {
                            node_2 = arista.origin;
                        }
                        if (!inArray(node_2, analyzed_nodes))
                        {
                            stackNodes.Push(node_2);
                            node_details = (Node) node_2.GetComponent("Node");
                            // Worked example: starting at A with distance 0, edge A-B of weight 3
                            // stamps B with 3; then B-C of weight 2 stamps C with 5, so the result
                            // is 5.
                            node_details.distance = distance + arista.weight;
                            if (node_details.distance > result)
                            {
                                result = node_details.distance;
                            }
                            // Records the node being left rather than the one entered. The break
                            // limits each pass to a single step, which keeps the walk depth-first.
                            analyzed_nodes.Push(node_1);
                            break;
                        }
                    }
                }
            }
            // No unused edge remained at the current node, so the walk backtracks to the previous
            // stack entry.
            if (!move)
            {
                stackNodes.Pop();
            }
            if (stackNodes.length <= 0)
            {
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Runs the same depth-first walk as getEccentricity but counts steps instead of summing
    /// weights, returning the highest count reached.
    /// </summary>
    public static int getCentroidEccentricity(UnityEngine.GameObject node)
    {
        UnityEngine.GameObject node_1 = null;
        UnityEngine.GameObject node_2 = null;
        Node node_details = null;
        Edge arista = null;
        UnityScript.Lang.Array analyzed_edges = new UnityScript.Lang.Array();
        UnityScript.Lang.Array analyzed_nodes = new UnityScript.Lang.Array();
        UnityScript.Lang.Array stackNodes = new UnityScript.Lang.Array();
        int maximum = 0;
        int res_internal = 0;
        stackNodes.Push(node);
        while (true)
        {
            node_1 = (UnityEngine.GameObject) stackNodes[stackNodes.length - 1];
            node_details = (Node) node_1.GetComponent("Node");
            float distance = node_details.distance;
            UnityScript.Lang.Array res = getNodeEdges(node_1);
            bool move = false;
            foreach (UnityEngine.GameObject edge in res)
            {
                if (edge && !inArray(edge, analyzed_edges))
                {
                    move = true;
                    analyzed_edges.Push(edge);
                    arista = (Edge) edge.GetComponent("Edge");
                    if (arista.origin.name != arista.end.name)
                    {
                        if (arista.origin.name == node_1.name)
                        {
                            node_2 = arista.end;
                        }
                        else
                        {
                            node_2 = arista.origin;
                        }
                        if (!inArray(node_2, analyzed_nodes))
                        {
                            // The counter rises on every forward step and is only reset at the pop
                            // further down, so it is the number of steps taken since the walk was
                            // last back at the start.
                            res_internal++;
                            if (res_internal > maximum)
                            {
                                maximum = res_internal;
                            }
                            stackNodes.Push(node_2);
                            analyzed_nodes.Push(node_1);
                            break;
                        }
                    }
                }
            }
            if (!move)
            {
                stackNodes.Pop();
                // The count resets only when the stack is down to the start node alone. Worked
                // example: on path A-B-C from A, the steps A→B and B→C reach 2; popping C leaves
                // two entries, popping B leaves one and resets to 0; the result is 2.
                if (stackNodes.length == 1)
                {
                    res_internal = 0;
                }
            }
            if (stackNodes.length <= 0)
            {
                break;
            }
        }
        return maximum;
    }
    /// <summary>
    /// Collects the nodes whose stored degree field equals 1.
    /// </summary>
    public static UnityScript.Lang.Array getLeaves()
    {
        UnityScript.Lang.Array nodes = getAllNodes();
        Node node_details = null;
        UnityScript.Lang.Array res = new UnityScript.Lang.Array();
        foreach (UnityEngine.GameObject node in nodes)
        {
            node_details = (Node) node.GetComponent("Node");
            if (node_details.degree == 1)
            {
                res.Push(node);
            }
        }
        return res;
    }
    /// <summary>
    /// Returns the live nodes whose Node.selected is false, in getAllNodes order.
    /// </summary>
    public static UnityScript.Lang.Array getAllUnselectedNodes()
    {
        UnityScript.Lang.Array nodes = getAllNodes();
        Node node_details = null;
        UnityScript.Lang.Array res = new UnityScript.Lang.Array();
        foreach (UnityEngine.GameObject node in nodes)
        {
            node_details = (Node) node.GetComponent("Node");
            if (!node_details.selected)
            {
                res.Push(node);
            }
        }
        return res;
    }
    //Metodos EULERICOS
    public static bool isEulerian()
    {
        UnityScript.Lang.Array nodes = getAllNodes();
        Node nodo_details = null;
        // The graph must form exactly one connected component and have at least two nodes; the
        // method then requires every stored degree to be even.
        if (numConnectedComponents() != 1)
        {
            return false;
        }
        else if (nodes.length < 2)
        {
            return false;
        }
        else
        {
            foreach (UnityEngine.GameObject nodo in nodes)
            {
                nodo_details = (Node) nodo.GetComponent("Node");
                // Returns false at the first node with an odd degree. For example, degrees 2, 2, 2
                // pass, while 2, 3, 1 fails at the 3.
                if (nodo_details.degree % 2 != 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
    public static bool isSemiEulerian()
    {
        UnityScript.Lang.Array nodes = getAllNodes();
        Node nodo_details = null;
        int nodesOddDegree = 0;
        // Same preconditions as isEulerian, but exactly two nodes must have odd degree. Degrees 1,
        // 2, 1 give true; all-even degrees give false here.
        if (numConnectedComponents() != 1)
        {
            return false;
        }
        else if (nodes.length < 2)
        {
            return false;
        }
        else
        {
            foreach (UnityEngine.GameObject nodo in nodes)
            {
                nodo_details = (Node) nodo.GetComponent("Node");
                if (nodo_details.degree % 2 != 0)
                {
                    nodesOddDegree++;
                }
            }
            if (nodesOddDegree != 2)
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Tests for a tree by a depth-first walk from the first live node. It fails on any self-loop
    /// or when an unused edge leads back to a node the walk has already left, and succeeds once
    /// every live edge has been used.
    /// </summary>
    public static bool isTree()
    {
        UnityScript.Lang.Array nodes = getAllNodes();
        UnityScript.Lang.Array edges = getAllEdges();
        UnityEngine.GameObject node_1 = null;
        UnityEngine.GameObject node_2 = null;
        Node node_details = null;
        Edge arista = null;
        UnityScript.Lang.Array analyzed_edges = new UnityScript.Lang.Array();
        UnityScript.Lang.Array analyzed_nodes = new UnityScript.Lang.Array();
        UnityScript.Lang.Array stackNodes = new UnityScript.Lang.Array();
        // Zero or one node is reported as not a tree; with no edges and two or more nodes, the
        // component check below fails instead.
        if (nodes.length <= 1)
        {
            return false;
        }
        else if (numConnectedComponents() != 1)
        {
            return false;
        }
        else
        {
            // The walk starts from the first entry of getAllNodes; connectivity was already
            // confirmed, so any start can reach every edge.
            stackNodes.Push(nodes[0]);
            while (true)
            {
                node_1 = (UnityEngine.GameObject) stackNodes[stackNodes.length - 1];
                node_details = (Node) node_1.GetComponent("Node");
                UnityScript.Lang.Array res = getNodeEdges(node_1);
                bool move = false;
                foreach (UnityEngine.GameObject edge in res)
                {
                    if (edge && !inArray(edge, analyzed_edges))
                    {
                        move = true;
                        analyzed_edges.Push(edge);
                        arista = (Edge) edge.GetComponent("Edge");
                        // A self-loop is a cycle by itself, so the graph is rejected at once.
                        if (arista.origin.name == arista.end.name)
                        {
                            return false;
                        }
                        else if (arista.origin.name == node_1.name)
                        {
                            node_2 = arista.end;
                        }
                        else
                        {
                            node_2 = arista.origin;
                        }
                        if (!inArray(node_2, analyzed_nodes))
                        {
                            stackNodes.Push(node_2);
                            analyzed_nodes.Push(node_1);
                            break;
                        }
                        else
                        {
                            // An unused edge leading to a node already recorded as left closes a
                            // cycle. For example, in triangle A-B-C the walk A→B→C meets the edge
                            // C-A with A already left, so the result is false.
                            return false;
                        }
                    }
                }
                if (!move)
                {
                    stackNodes.Pop();
                }
                // The walk ends as soon as the count of used edges reaches the count of live
                // edges, without draining the stack.
                if (analyzed_edges.length == edges.length)
                {
                    break;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Linear search using reference comparison. The walks above call it inside loops, so their
    /// cost grows with the square of the number of nodes and edges.
    /// </summary>
    public static bool inArray(UnityEngine.GameObject o, UnityScript.Lang.Array list)
    {
        int i = 0;
        for (; (i < list.length); i++)
        {
            if (list[i] == o)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Builds an arrowhead at the end point. Both points are flattened to edge_depth, and the tip
    /// is pulled back from the end along the line so it meets the node border.
    /// </summary>
    public static UnityEngine.Vector3[] getArrowCoords(UnityEngine.Vector3 origin, UnityEngine.Vector3 end, float scale)
    {
        UnityEngine.Vector3 V1 = new UnityEngine.Vector3(origin.x, origin.y, edge_depth);
        UnityEngine.Vector3 V2 = new UnityEngine.Vector3(end.x, end.y, edge_depth);
        UnityEngine.Vector3 W = V2 - V1;
        // Crossing the in-plane direction with Vector3.forward gives a perpendicular in the XY
        // plane. It is normalized so the wing spread does not depend on edge length.
        UnityEngine.Vector3 aux = UnityEngine.Vector3.Cross(W, UnityEngine.Vector3.forward);
        aux.Normalize();
        UnityEngine.Vector3 aux1 = V2 - V1;
        aux1.Normalize();
        // Pulls the tip back by scale * 1.28, the same factor drawNodeBorder adds to a node's
        // radius. For example, a radius of 1 moves the tip 1.28 units back, onto the border
        // circle.
        V2 = V2 - (aux1 * (scale * 1.28F));
        // The two wing points lie half a unit to each side of the tip and half a unit back along
        // the edge.
        UnityEngine.Vector3 V3 = V2 + (aux / 2) - (aux1 / 2);
        UnityEngine.Vector3 V4 = V2 - (aux / 2) - (aux1 / 2);
        // Returned as two tip-to-wing pairs, which getEdgeCoords and redrawEdge copy in this
        // order.
        return new UnityEngine.Vector3[] {V2, V3, V2, V4};
    }
    // Metodos GRAFO Y ARCOS
    public static UnityEngine.Vector3 getMultiOffset(UnityEngine.GameObject origin, UnityEngine.GameObject end, int multi_index, int multi_total)
    {
        UnityEngine.Vector3 n1;
        UnityEngine.Vector3 n2;
        UnityEngine.Vector3 diff;
        UnityEngine.Vector3 p;
        UnityEngine.Vector3 prevOffset;
        // Offsets are computed from the lower-numbered node toward the higher, so edges in both
        // directions between a pair share one perpendicular. Node names must parse as integers,
        // otherwise int.Parse throws a FormatException.
        if (int.Parse(origin.name) < int.Parse(end.name))
        {
            n1 = new UnityEngine.Vector3(origin.transform.position.x, origin.transform.position.y, edge_depth);
            n2 = new UnityEngine.Vector3(end.transform.position.x, end.transform.position.y, edge_depth);
        }
        else
        {
            n1 = new UnityEngine.Vector3(end.transform.position.x, end.transform.position.y, edge_depth);
            n2 = new UnityEngine.Vector3(origin.transform.position.x, origin.transform.position.y, edge_depth);
        }
        diff = n2 - n1;
        p = UnityEngine.Vector3.Cross(diff, UnityEngine.Vector3.forward);
        p.Normalize();
        // Spreads parallel edges evenly across 4 units centred on the straight line. With
        // multi_total 1 and index 0 the offset is -2p + 2p = 0. With multi_total 2, index 0 gives
        // -2p + 1.33p = -0.67p and index 1 gives +0.67p.
        prevOffset = (p * 4) / (multi_total + 1);
        return (p * -2) + (prevOffset * (multi_index + 1));
    }
    public static UnityEngine.Vector3[] getEdgeCoords(UnityEngine.GameObject origin, UnityEngine.GameObject end, bool drawArrow, int multi_index, int multi_total)
    {
        UnityEngine.Vector3[] coords = null;
        // Returns point pairs for one edge: a single shaft pair when undirected, or shaft plus two
        // arrow wings when directed. Every point is shifted by the parallel-edge offset.
        UnityEngine.Vector3 n1 = new UnityEngine.Vector3(origin.transform.position.x, origin.transform.position.y, edge_depth);
        UnityEngine.Vector3 n2 = new UnityEngine.Vector3(end.transform.position.x, end.transform.position.y, edge_depth);
        UnityEngine.Vector3 prevOffset = getMultiOffset(origin, end, multi_index, multi_total);
        UnityEngine.Vector3[] arrow;
        if (!drawArrow)
        {
            // Straight and directed edges both move against the offset. The weight and label
            // positions also subtract it, so a change here has to be mirrored there.
            n1 = n1 - prevOffset;
            n2 = n2 - prevOffset;
            coords = new UnityEngine.Vector3[] {n1, n2};
        }
        else
        {
            // The arrow is sized by the end node's radius so its tip stops on that node's border
            // circle.
            arrow = getArrowCoords(n1, n2, getNodeScale(end));
            // Six points in three consecutive pairs: the shaft from n1 to the tip, then the tip to
            // each wing.
            coords = new UnityEngine.Vector3[] {n1, arrow[0], arrow[0], arrow[1], arrow[2], arrow[3]};
            coords[0] = coords[0] - prevOffset;
            coords[1] = coords[1] - prevOffset;
            coords[2] = coords[2] - prevOffset;
            coords[3] = coords[3] - prevOffset;
            coords[4] = coords[4] - prevOffset;
            coords[5] = coords[5] - prevOffset;
        }
        return coords;
    }
    /// <summary>
    /// Updates an existing edge's line and its weight and label texts and positions. Removed edges
    /// and edges without a line are left untouched. Labels are looked up as children named "w" and
    /// "el" followed by the edge's name.
    /// </summary>
    public static void redrawEdge(UnityEngine.GameObject edge)
    {
        UnityEngine.Transform weight_label = null;
        UnityEngine.Transform edge_label = null;
        Vectrosity.VectorLine loop_line = null;
        Vectrosity.VectorLine ellipse_line = null;
        UnityEngine.Vector3[] coords = null;
        Edge arista = null;
        arista = (Edge) edge.GetComponent("Edge");
        float scale = getNodeScale(arista.end);
        if (arista.removed || arista.line == null)
        {
            return;
        }
        if (arista.origin.name != arista.end.name)
        {
            // A non-loop edge reuses its existing VectorLine, resizing it to the new point set,
            // which holds two or six points depending on direction.
            coords = getEdgeCoords(arista.origin, arista.end, arista.directed, arista.multi_index, arista.multi_total);
            arista.line.Resize(coords);
            weight_label = edge.transform.Find("w" + edge.name);
            ((UnityEngine.TextMesh) weight_label.GetComponent(typeof(UnityEngine.TextMesh))).text = string.Empty + arista.weight;
            // The weight and label positions use the same parallel-edge offset as the line, so
            // they follow their own edge among parallel ones.
            weight_label.transform.position = getWeightPosition(edge);
            edge_label = edge.transform.Find("el" + edge.name);
            ((UnityEngine.TextMesh) edge_label.GetComponent(typeof(UnityEngine.TextMesh))).text = string.Empty + arista.label;
            edge_label.transform.position = getEdgeLabelPosition(edge);
        }
        else
        {
            scale = getNodeScale(arista.end);
            // A self-loop is drawn as a 100-point ellipse above the node. The temporary
            // ellipse_line only serves to fill pointsAux through MakeEllipse and is destroyed
            // after the copy.
            UnityEngine.Vector3[] pointsAux = new UnityEngine.Vector3[100];
            ellipse_line = new Vectrosity.VectorLine("Aux_" + edge.name, pointsAux, getLineMaterial(), line_thickness); 
            // The ellipse is centred above the node at y + 2.6 * scale with both radii 2.5 *
            // scale. For example, scale 1 centres a circle of radius 2.5 at 2.6 units up, so its
            // bottom sits just above the node centre.
            ellipse_line.MakeEllipse(new UnityEngine.Vector3(arista.origin.transform.position.x, arista.end.transform.position.y + (2.6F * scale), edge_depth), 2.5F * scale, 2.5F * scale);
            if (!arista.directed)
            {
                coords = pointsAux;
            }
            else
            {
                // A directed loop copies the 100 ellipse points and appends four arrow points at
                // indexes 100 to 103.
                coords = new UnityEngine.Vector3[104];
                for (int i = 0; (i < pointsAux.Length); i++)
                {
                    coords[i] = pointsAux[i];
                }
                // The arrow runs from a point one unit right and 0.35 up toward the node centre,
                // and is pulled back by the origin's radius * 1.28 onto its border.
                UnityEngine.Vector3[] arrow = getArrowCoords(new UnityEngine.Vector3(arista.origin.transform.position.x + 1, arista.origin.transform.position.y + 0.35F, arista.origin.transform.position.z), new UnityEngine.Vector3(arista.origin.transform.position.x, arista.origin.transform.position.y, arista.origin.transform.position.z), getNodeScale(arista.origin));
                coords[100] = arrow[0];
                coords[101] = arrow[1];
                coords[102] = arrow[2];
                coords[103] = arrow[3];
            }
            loop_line = new Vectrosity.VectorLine("Line_" + edge.name, coords, getLineMaterial(), line_thickness);                
            loop_line.SetColor(UnityEngine.Color.black);
            loop_line.Draw3D();
            // The old line is destroyed only after the new loop line exists, and arista.line then
            // points at the new one, so later SetColor and Resize calls act on it.
            Vectrosity.VectorLine.Destroy(ref arista.line);
            Vectrosity.VectorLine.Destroy(ref ellipse_line);
            arista.line = loop_line;            
            weight_label = edge.transform.Find("w" + edge.name);
            ((UnityEngine.TextMesh) weight_label.GetComponent(typeof(UnityEngine.TextMesh))).text = string.Empty + arista.weight;
            // Loop labels sit straight above the node: the weight at 5.7 * scale and the label at
            // 4.7 * scale, both clear of the loop top at 5.1 * scale.
            weight_label.transform.position = arista.origin.transform.position + new UnityEngine.Vector3(0, 5.7F * scale, 0);
            edge_label = edge.transform.Find("el" + edge.name);
            ((UnityEngine.TextMesh) edge_label.GetComponent(typeof(UnityEngine.TextMesh))).text = string.Empty + arista.label;
            edge_label.transform.position = arista.origin.transform.position + new UnityEngine.Vector3(0, 4.7F * scale, 0);
        }
        // Both branches end here, so resized lines are redrawn as well as new loop lines.
        arista.line.Draw3D();
    }
    /// <summary>
    /// Redraws every live edge joining the two nodes in either direction, which covers all parallel
    /// edges between them.
    /// </summary>
    public static void redrawEdgesBetween(UnityEngine.GameObject node1, UnityEngine.GameObject node2)
    {
        Edge arista = null;
        UnityScript.Lang.Array aristas = getAllEdges();
        foreach (UnityEngine.GameObject edge in aristas)
        {
            arista = (Edge) edge.GetComponent("Edge");
            if (!arista.removed)
            {
                if (arista.origin.name == node1.name && arista.end.name == node2.name)
                {
                    redrawEdge(edge);
                }
                else if (arista.end.name == node1.name && arista.origin.name == node2.name)
                {
                    redrawEdge(edge);
                }
            }
        }
    }
    /// <summary>
    /// Rebuilds every live node's border circle at its current position and radius.
    /// </summary>
    public static void redrawNodes()
    {
        UnityScript.Lang.Array nodes = getAllNodes();
        foreach (UnityEngine.GameObject node in nodes)
        {
            drawNodeBorder(node, getNodeScale(node));
        }
    }
    /// <summary>
    /// Uses every tagged edge, including removed ones; redrawEdge returns early for those.
    /// </summary>
    public static void redrawEdges()
    {
        UnityEngine.GameObject[] edges = UnityEngine.GameObject.FindGameObjectsWithTag("Edge");
        foreach (UnityEngine.GameObject edge in edges)
        {
            redrawEdge(edge);
        }
    }
    //Metodos UI
    public static void drawNodeBorder(UnityEngine.GameObject node, float radius)
    {
        Node node_details = null;
        Vectrosity.VectorLine lineaBorde = null;
        // A new 60-point circle is drawn at z -1 with radius * 1.28 (radius 2 gives 2.56). The old
        // border is destroyed only afterwards, and node_details.border then owns the new line.
        UnityEngine.Vector3[] points_aux = new UnityEngine.Vector3[60];
        lineaBorde = new Vectrosity.VectorLine("Circle", points_aux, getLineMaterial(), line_thickness); // Initialize VectorLine object
        lineaBorde.SetColor(UnityEngine.Color.black);
        lineaBorde.MakeCircle(new UnityEngine.Vector3(node.transform.position.x, node.transform.position.y, -1), radius + (radius * 0.28F));
        lineaBorde.Draw3D();        
        node_details = (Node) node.GetComponent("Node");
        if (node_details.border != null)
        {
            Vectrosity.VectorLine.Destroy(ref node_details.border);
        }
        node_details.border = lineaBorde;
    }
    /// <summary>
    /// Sets the degree text and widens the background to fit. Undirected shows the degree; directed
    /// shows "in,out". For example, "2,3" has three characters, so the width is 1.7 + 0.9 = 2.6.
    /// </summary>
    public static void updateNodeDegreeLabel(UnityEngine.GameObject node, bool directed)
    {
        Node attr = null;
        string degree = string.Empty;
        UnityEngine.Transform degree_label = node.transform.Find("degree_label");
        UnityEngine.Transform degree_background = node.transform.Find("degree_background");
        attr = (Node) node.GetComponent("Node");
        if (!directed)
        {
            degree = string.Empty + attr.degree;
        }
        else
        {
            degree = string.Empty + attr.indegree + "," + attr.outdegree;
        }
        ((UnityEngine.TextMesh) degree_label.GetComponent(typeof(UnityEngine.TextMesh))).text = degree;
        degree_background.transform.localScale = new UnityEngine.Vector3(1.7f + (0.3f * degree.Length), 1.13f, 0.012f);
    }
    /// <summary>
    /// Shows or hides the degree label and background on every live node, refreshing the text
    /// either way so it is current when shown.
    /// </summary>
    public static void toggle_degrees(bool show, bool directed)
    {
        UnityScript.Lang.Array nodes = getAllNodes();
        UnityEngine.Transform degree_label;
        UnityEngine.Transform degree_background;
        foreach (UnityEngine.GameObject node in nodes)
        {
            degree_label = node.transform.Find("degree_label");
            degree_background = node.transform.Find("degree_background");            
            degree_label.GetComponent<UnityEngine.Renderer>().enabled = show;
            degree_background.GetComponent<UnityEngine.Renderer>().enabled = show;
            updateNodeDegreeLabel(node, directed);
        }
    }
    /// <summary>
    /// Sets the directed flag on every tagged edge, including removed ones, then redraws all edges
    /// so arrows appear or vanish.
    /// </summary>
    public static void enableDirected(bool enable)
    {
        Edge attr = null;
        UnityEngine.GameObject[] edges = UnityEngine.GameObject.FindGameObjectsWithTag("Edge");
        foreach (UnityEngine.GameObject edge in edges)
        {
            attr = (Edge) edge.GetComponent("Edge");
            attr.directed = enable;
        }
        redrawEdges();
    }    




    /// <summary>
    /// Redraws the edges touching the node by name, but returns the whole tagged edge array, not
    /// just the ones redrawn.
    /// </summary>
    public static UnityEngine.GameObject[] redrawNodeEdges(UnityEngine.GameObject node)
    {
        UnityEngine.GameObject[] edges = UnityEngine.GameObject.FindGameObjectsWithTag("Edge");
        foreach (UnityEngine.GameObject edge in edges)
        {
            Edge edge_details = null;
            edge_details = (Edge) edge.GetComponent("Edge");
            if (edge_details.origin.name == node.name || edge_details.end.name == node.name)
            {
                redrawEdge(edge);
            }
        }
        return edges;
    }
    /// <summary>
    /// True as soon as any live edge has the same origin and end name.
    /// </summary>
    public static bool graphHasLoops()
    {
        Edge arista = null;
        UnityScript.Lang.Array aristas = getAllEdges();
        foreach (UnityEngine.GameObject edge in aristas)
        {
            arista = (Edge) edge.GetComponent("Edge");
            if (arista.origin.name == arista.end.name)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Depends on multi_total being kept current by updateMultiTotal; any live edge with a count
    /// above 1 makes this true.
    /// </summary>
    public static bool graphHasMultiEdges()
    {
        Edge arista = null;
        UnityScript.Lang.Array aristas = getAllEdges();
        foreach (UnityEngine.GameObject edge in aristas)
        {
            arista = (Edge) edge.GetComponent("Edge");
            if (arista.multi_total > 1)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Collects distinct neighbours. Undirected mode takes the other end of every live edge
    /// touching the node; directed mode takes only targets of outgoing edges. In both modes a
    /// self-loop adds the node itself.
    /// </summary>
    public static UnityScript.Lang.Array getAdjacentNodes(UnityEngine.GameObject node, bool directed_graph)
    {
        Edge arista = null;
        UnityScript.Lang.Array aristas = getAllEdges();
        UnityScript.Lang.Array nodos = new UnityScript.Lang.Array();
        foreach (UnityEngine.GameObject edge in aristas)
        {
            arista = (Edge) edge.GetComponent("Edge");
            if (!arista.removed)
            {
                if (!directed_graph)
                {
                    if (arista.origin.name == node.name && arista.end.name != node.name)
                    {
                        if (!inArray(arista.end, nodos))
                        {
                            nodos.Push(arista.end);
                        }
                    }
                    else if (arista.end.name == node.name && arista.origin.name != node.name)
                    {
                        if (!inArray(arista.origin, nodos))
                        {
                            nodos.Push(arista.origin);
                        }
                    }
                    else if (arista.end.name == node.name && arista.origin.name == node.name)
                    {
                        // A self-loop lists the node as its own neighbour, once.
                        if (!inArray(arista.origin, nodos))
                        {
                            nodos.Push(arista.origin);
                        }
                    }
                }
                else if (arista.origin.name == node.name && arista.end.name != node.name)
                {
                    if (!inArray(arista.end, nodos))
                    {
                        nodos.Push(arista.end);
                    }
                }
                else if (arista.end.name == node.name && arista.origin.name == node.name)
                {
                    // In directed mode, edges whose end is this node and whose origin is another
                    // node add nothing.
                    if (!inArray(arista.origin, nodos))
                    {
                        nodos.Push(arista.origin);
                    }
                }
            }
        }
        return nodos;
    }
    /// <summary>
    /// Always uses undirected adjacency. Each line has the form "\tA =&gt; (B, C)\n"; an isolated
    /// node shows "()".
    /// </summary>
    public static string getAdjacencyList()
    {
        UnityScript.Lang.Array nodes = getAllNodes();
        string adyacencia = string.Empty;
        UnityScript.Lang.Array lista_adyacencia;
        foreach (UnityEngine.GameObject node in nodes)
        {
            adyacencia += "\t" + getNodeLabel(node) + " => ";
            lista_adyacencia = getAdjacentNodes(node, false);
            adyacencia += printNodes(lista_adyacencia) + "\n";
        }
        return adyacencia;
    }
    /// <summary>
    /// Counts connected components by repeated flood fills over undirected adjacency. Zero nodes
    /// give 0 and one node gives 1 without walking.
    /// </summary>
    public static int numConnectedComponents()
    {
        UnityScript.Lang.Array nodes = getAllNodes();
        UnityScript.Lang.Array pila = new UnityScript.Lang.Array();
        UnityScript.Lang.Array analizados = new UnityScript.Lang.Array();
        bool solo_visitados;
        int numero = 0;
        if (nodes.length == 0)
        {
            return 0;
        }
        else if (nodes.length == 1)
        {
            return 1;
        }
        while (true)
        {
            // Each outer pass seeds a fresh list with the first node not yet analyzed.
            pila = new UnityScript.Lang.Array();
            foreach (UnityEngine.GameObject node in nodes)
            {
                if (!inArray(node, analizados))
                {
                    pila.Push(node);
                    break;
                }
            }
            if (pila.length == 1)
            {
                // Expands the list until a full scan finds no unanalyzed node. Each newly analyzed
                // node appends its unseen neighbours, so the list grows to cover the whole
                // component.
                while (true)
                {
                    solo_visitados = false;
                    foreach (UnityEngine.GameObject node in pila)
                    {
                        if (!inArray(node, analizados))
                        {
                            solo_visitados = true;
                            UnityScript.Lang.Array res = getAdjacentNodes(node, false);
                            foreach (UnityEngine.GameObject n in res)
                            {
                                if (!inArray(n, pila))
                                {
                                    pila.Push(n);
                                }
                            }
                            analizados.Push(node);
                        }
                    }
                    if (!solo_visitados)
                    {
                        break;
                    }
                }
                // One finished flood fill is one component. For example, the graph A-B, C gives
                // one flood for {A, B} and one for {C}, so the result is 2.
                numero++;
            }
            // Stops once every live node has been analyzed at least once.
            if (analizados.length >= nodes.length)
            {
                break;
            }
        }
        return numero;
    }
    /// <summary>
    /// Re-scans the scene on each call, skipping null entries, objects without a Node component,
    /// and nodes marked removed.
    /// </summary>
    public static UnityScript.Lang.Array getAllNodes()
    {
        UnityEngine.GameObject[] nodes = UnityEngine.GameObject.FindGameObjectsWithTag("Node");
        Node node_details = null;
        UnityScript.Lang.Array res = new UnityScript.Lang.Array();
        foreach (UnityEngine.GameObject nodo in nodes)
        {
            if (nodo != null)
            {
                node_details = (Node) nodo.GetComponent("Node");
                if (node_details != null && !node_details.removed)
                {
                    res.Push(nodo);
                }
            }
        }
        return res;
    }
    /// <summary>
    /// Like getAllNodes, but every tagged object is expected to carry an Edge component; removed
    /// edges are dropped.
    /// </summary>
    public static UnityScript.Lang.Array getAllEdges()
    {
        UnityEngine.GameObject[] edges = UnityEngine.GameObject.FindGameObjectsWithTag("Edge");
        Edge edge_details = null;
        UnityScript.Lang.Array res = new UnityScript.Lang.Array();
        foreach (UnityEngine.GameObject edge in edges)
        {
            if (edge != null)
            {
                edge_details = (Edge) edge.GetComponent("Edge");
                if (!edge_details.removed)
                {
                    res.Push(edge);
                }
            }
        }
        return res;
    }
    /// <summary>
    /// Returns the first live edge with this exact name, or null.
    /// </summary>
    public static UnityEngine.GameObject getEdgeByName(string name)
    {
        UnityScript.Lang.Array edges = getAllEdges();
        foreach (UnityEngine.GameObject edge in edges)
        {
            if (edge.name == name)
            {
                return edge;
            }
        }
        return null;
    }
    /// <summary>
    /// The index is a position in getAllNodes' current list, so it shifts when nodes are removed.
    /// </summary>
    public static object getNodeByIndex(int num)
    {
        UnityScript.Lang.Array nodes = getAllNodes();
        return nodes[num];
    }
    /// <summary>
    /// Returns -1 when the node is not among the live nodes.
    /// </summary>
    public static int getNodeIndex(UnityEngine.GameObject node)
    {
        UnityScript.Lang.Array nodos = getAllNodes();
        for (int i = 0; i < nodos.length; i++)
        {
            if (nodos[i] == node)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Matches either direction and returns the first live edge found, or null.
    /// </summary>
    public static UnityEngine.GameObject getFirstEdgeBetween(UnityEngine.GameObject node1, UnityEngine.GameObject node2)
    {
        Edge arista = null;
        UnityScript.Lang.Array aristas = getAllEdges();
        foreach (UnityEngine.GameObject edge in aristas)
        {
            arista = (Edge) edge.GetComponent("Edge");
            if (!arista.removed)
            {
                if (arista.origin.name == node1.name && arista.end.name == node2.name)
                {
                    return edge;
                }
                else if (arista.end.name == node1.name && arista.origin.name == node2.name)
                {
                    return edge;
                }
            }
        }
        return null;
    }
    public static int minInt(int n1, int n2)
    {
        return n1<n2 ? n1 : n2;
    }
    /// <summary>
    /// With toggle set, the selected state flips; otherwise the edge is forced to selected.
    /// Unselected edges turn black and selected ones take the given colour on the line and both
    /// labels. A null edge returns false.
    /// </summary>
    public static bool selectEdge(UnityEngine.GameObject edge, UnityEngine.Color color, bool toggle)
    {
        if (edge == null) return false;
        Edge attr = null;
        UnityEngine.Transform weight_label = edge.transform.Find("w" + edge.name);
        UnityEngine.Transform edge_label = edge.transform.Find("el" + edge.name);
        attr = (Edge) edge.GetComponent("Edge");
        if(toggle)
            attr.selected = !attr.selected;
        else 
            attr.selected = true;
        if (!attr.selected)
        {
            attr.line.SetColor(UnityEngine.Color.black);
            ((UnityEngine.TextMesh) weight_label.GetComponent(typeof(UnityEngine.TextMesh))).color = UnityEngine.Color.black;
            ((UnityEngine.TextMesh) edge_label.GetComponent(typeof(UnityEngine.TextMesh))).color = UnityEngine.Color.black;
        }
        else
        {
            attr.line.SetColor(color);
            ((UnityEngine.TextMesh) weight_label.GetComponent(typeof(UnityEngine.TextMesh))).color = color;
            ((UnityEngine.TextMesh) edge_label.GetComponent(typeof(UnityEngine.TextMesh))).color = color;
        }
        return attr.selected;
    }
    /// <summary>
    /// Places the weight label near the edge midpoint. It is shifted 1/1.5 units sideways, then
    /// moved by the parallel-edge offset and slid along the edge by multi_index units.
    /// </summary>
    public static UnityEngine.Vector3 getWeightPosition(UnityEngine.GameObject edge)
    {
        Edge arista = (Edge) edge.GetComponent("Edge");
        UnityEngine.GameObject origen = arista.origin;
        UnityEngine.GameObject destino = arista.end;
        UnityEngine.Vector3 n1;
        UnityEngine.Vector3 n2;
        // For a self-loop both points are the same node; otherwise n1 is the end node and n2 the
        // origin, which sets the sideways direction below.
        if (origen.name == destino.name)
        {
            n1 = new UnityEngine.Vector3(origen.transform.position.x, origen.transform.position.y, edge_depth);
            n2 = new UnityEngine.Vector3(destino.transform.position.x, destino.transform.position.y, edge_depth);
        }
        else
        {
            n1 = new UnityEngine.Vector3(destino.transform.position.x, destino.transform.position.y, edge_depth);
            n2 = new UnityEngine.Vector3(origen.transform.position.x, origen.transform.position.y, edge_depth);
        }
        UnityEngine.Vector3 origin = new UnityEngine.Vector3();
        if (n1.x < n2.x)
        {
            // Both branches give the midpoint. For example, x values 2 and 8 give 2 + 3 = 5 either
            // way.
            origin.x = n1.x + (((n2.x - n1.x)) / 2);
        }
        else
        {
            origin.x = n2.x + (((n1.x - n2.x)) / 2);
        }
        if (n1.y < n2.y)
        {
            origin.y = n1.y + (((n2.y - n1.y)) / 2);
        }
        else
        {
            origin.y = n2.y + (((n1.y - n2.y)) / 2);
        }
        origin.z = n1.z;
        UnityEngine.Vector3 aux = n2 - n1;
        UnityEngine.Vector3 aux2 = UnityEngine.Vector3.Cross(aux, UnityEngine.Vector3.forward);
        aux2.Normalize();
        // Pushes the label about 0.67 units to one side of the line, along the in-plane
        // perpendicular.
        origin.x = origin.x + (aux2.x / 1.5F);
        origin.y = origin.y + (aux2.y / 1.5F);
        UnityEngine.Vector3 prevOffset = getMultiOffset(origen, destino, arista.multi_index, arista.multi_total);
        aux.Normalize();
        // Subtracting the offset matches the line shift in getEdgeCoords. Adding multi_index units
        // along the edge staggers the labels of parallel edges; for example, index 2 moves 2 units
        // toward the origin.
        origin = origin - prevOffset + (aux * arista.multi_index);
        return origin;
    }
    /// <summary>
    /// Same computation as getWeightPosition, except the sideways y component is subtracted below
    /// instead of added.
    /// </summary>
    public static UnityEngine.Vector3 getEdgeLabelPosition(UnityEngine.GameObject edge)
    {
        Edge arista = (Edge) edge.GetComponent("Edge");
        UnityEngine.GameObject origen = arista.origin;
        UnityEngine.GameObject destino = arista.end;
        UnityEngine.Vector3 n1;
        UnityEngine.Vector3 n2;
        if (origen.name == destino.name)
        {
            n1 = new UnityEngine.Vector3(origen.transform.position.x, origen.transform.position.y, edge_depth);
            n2 = new UnityEngine.Vector3(destino.transform.position.x, destino.transform.position.y, edge_depth);
        }
        else
        {
            n1 = new UnityEngine.Vector3(destino.transform.position.x, destino.transform.position.y, edge_depth);
            n2 = new UnityEngine.Vector3(origen.transform.position.x, origen.transform.position.y, edge_depth);
        }
        UnityEngine.Vector3 origin = new UnityEngine.Vector3();
        if (n1.x < n2.x)
        {
            origin.x = n1.x + (((n2.x - n1.x)) / 2);
        }
        else
        {
            origin.x = n2.x + (((n1.x - n2.x)) / 2);
        }
        if (n1.y < n2.y)
        {
            origin.y = n1.y + (((n2.y - n1.y)) / 2);
        }
        else
        {
            origin.y = n2.y + (((n1.y - n2.y)) / 2);
        }
        origin.z = n1.z;
        UnityEngine.Vector3 aux = n2 - n1;
        UnityEngine.Vector3 aux2 = UnityEngine.Vector3.Cross(aux, UnityEngine.Vector3.forward);
        aux2.Normalize();
        origin.x = origin.x + (aux2.x / 1.5F);
        // Negating only the y part of the sideways shift separates this label from the weight
        // label on edges that are not horizontal.
        origin.y = origin.y - (aux2.y / 1.5F);
        UnityEngine.Vector3 prevOffset = getMultiOffset(origen, destino, arista.multi_index, arista.multi_total);
        aux.Normalize();
        origin = origin - prevOffset + (aux * arista.multi_index);
        return origin;
    }
    /// <summary>
    /// Returns the Node component's radius, which sizes borders, arrows and loops.
    /// </summary>
    public static float getNodeScale(UnityEngine.GameObject node)
    {
        Node node_details = null;
        node_details = (Node) node.GetComponent("Node");
        return node_details.radius;
    }
    /// <summary>
    /// Checks every tagged, non-removed edge for a link between the two nodes in either direction.
    /// </summary>
    public static bool edgeExists(UnityEngine.GameObject node_origin, UnityEngine.GameObject node_end)
    {
        UnityEngine.GameObject[] edges = UnityEngine.GameObject.FindGameObjectsWithTag("Edge");
        Edge edge = null;
        foreach (UnityEngine.GameObject edge_object in edges)
        {
            edge = (Edge) edge_object.GetComponent("Edge");
            if (edge.origin.name == node_origin.name && edge.end.name == node_end.name && !edge.removed)
            {
                return true;
            }
            else if (edge.origin.name == node_end.name && edge.end.name == node_origin.name && !edge.removed)
            {
                return true;
            }
        }
        return false;
    }
    //Metodos grid
    public static UnityEngine.Vector3 snapToGrid(UnityEngine.Vector3 pos)
    {
        // Rounds, then drops the remainder modulo grid_size. For example, 7.4 becomes 7 and then
        // 6. Since C# % keeps the sign of the dividend, -7 gives remainder -1 and becomes -6, so
        // negative values snap toward zero.
        float x = UnityEngine.Mathf.Round(pos.x);
        float y = UnityEngine.Mathf.Round(pos.y);        
        float remx = x % grid_size;
        if (remx != 0)
        {
            x = x - remx;
        }
        float remy = y % grid_size;
        if (remy != 0)
        {
            y = y - remy;
        }
        return new UnityEngine.Vector3(x, y, pos.z);
    }
    /// <summary>
    /// Snaps every live node, then redraws borders and edges so lines follow the moved nodes.
    /// </summary>
    public static void snapAll()
    {
        UnityScript.Lang.Array nodes = getAllNodes();
        foreach (UnityEngine.GameObject node in nodes)
        {
            node.transform.position = snapToGrid(node.transform.position);
        }
        redrawNodes();
        redrawEdges();
    }
    /// <summary>
    /// Shows, hides or refreshes gray grid lines in a 250 by 200 window centred on the main camera.
    /// The lines are kept in grid so later calls can destroy them.
    /// </summary>
    public static void drawGrid(bool show, bool force)
    {
        UnityEngine.Vector3[] pointsAux = null;
        Vectrosity.VectorLine linea = null;
        int t = -10;
        int i = -10;
        int length_x = 250;
        int length_y = 200;
        // length_x / 2 is integer division, but 250 and 200 are even, so the window is exactly
        // centred.
        float x_ini = UnityEngine.Camera.main.transform.position.x - (length_x / 2);
        float x_fin = x_ini + length_x;
        float y_ini = UnityEngine.Camera.main.transform.position.y - (length_y / 2);
        float y_fin = y_ini + length_y;
        // Hiding destroys every stored line and empties the list.
        if (!show)
        {
            foreach (Vectrosity.VectorLine grid_line in grid)
            {
                linea = grid_line;
                Vectrosity.VectorLine.Destroy(ref linea);
            }
            grid = new UnityScript.Lang.Array(0);
        }
        else
        {
            // force drops the current grid so it is rebuilt below around the current camera
            // position.
            if (force)
            {
                foreach (Vectrosity.VectorLine grid_line in grid)
                {
                    linea = grid_line;
                    Vectrosity.VectorLine.Destroy(ref linea);
                }
                grid = new UnityScript.Lang.Array(0);
            }
            if (grid.length == 0)
            {
                int nlinea = 0;
                grid_position = UnityEngine.Camera.main.transform.position;
                grid = new Vectrosity.VectorLine[length_x + length_y];
                for (t = (int) x_ini; t < x_fin; t++)
                {
                    // Lines are placed only at coordinates that are multiples of grid_size; -9 % 3
                    // is 0, so negative multiples qualify too.
                    if ((t % grid_size) == 0)
                    {
                        pointsAux = new UnityEngine.Vector3[2];
                        // Grid lines sit at z = 2; node borders are drawn at z = -1 and edges at
                        // edge_depth (5).
                        pointsAux[0] = new UnityEngine.Vector3(t, y_ini, 2);
                        pointsAux[1] = new UnityEngine.Vector3(t, y_fin, 2);
                        linea = new Vectrosity.VectorLine("Grid_" + nlinea, pointsAux, getLineMaterial(), 1.0F); // Initialize VectorLine object                
                        linea.SetColor(UnityEngine.Color.gray);
                        linea.Draw3D();
                        grid.Push(linea);
                        nlinea++;
                    }
                }
                for (i = (int) y_ini; i < y_fin; i++)
                {
                    if ((i % grid_size) == 0)
                    {
                        pointsAux = new UnityEngine.Vector3[2];
                        pointsAux[0] = new UnityEngine.Vector3(x_ini, i, 2);
                        pointsAux[1] = new UnityEngine.Vector3(x_fin, i, 2);
                        linea = new Vectrosity.VectorLine("Grid_" + nlinea, pointsAux, getLineMaterial(), 1.0F); // Initialize VectorLine object                
                        linea.SetColor(UnityEngine.Color.gray);
                        linea.Draw3D();
                        grid.Push(linea);
                        nlinea++;
                    }
                }
            }
            else
            {
                // While the camera stays within 15 units of the build position on both axes, the
                // existing grid is kept.
                if ((UnityEngine.Mathf.Abs(grid_position.x - UnityEngine.Camera.main.transform.position.x) <= 15) && (UnityEngine.Mathf.Abs(grid_position.y - UnityEngine.Camera.main.transform.position.y) <= 15))
                {
                    return;
                }
                // After a larger move, the lines are destroyed and the list emptied; the next call
                // with show set finds it empty and rebuilds around the new camera position.
                foreach (Vectrosity.VectorLine grid_line in grid)
                {
                    linea = grid_line;
                    Vectrosity.VectorLine.Destroy(ref linea);
                }
                grid = new UnityScript.Lang.Array(0);
            }
        }
    }
    /// <summary>
    /// Numbers the live edges joining the pair, in either direction, as 0, 1, 2 in getAllEdges
    /// order. getMultiOffset and the label positions read these indexes.
    /// </summary>
    public static void updateMultiIndex(UnityEngine.GameObject n1, UnityEngine.GameObject n2)
    {
        Edge arista = null;
        UnityScript.Lang.Array aristas = getAllEdges();
        int index = 0;
        foreach (UnityEngine.GameObject edge in aristas)
        {
            arista = (Edge) edge.GetComponent("Edge");
            if ((arista.origin.name == n1.name && arista.end.name == n2.name) || (arista.origin.name == n2.name && arista.end.name == n1.name))
            {
                arista.multi_index = index;
                index++;
            }
        }
    }
    /// <summary>
    /// Counts live edges between the pair in either direction. When n1 and n2 are the same node,
    /// this counts its self-loops.
    /// </summary>
    public static int getMultiTotal(UnityEngine.GameObject n1, UnityEngine.GameObject n2)
    {
        Edge arista = null;
        UnityScript.Lang.Array aristas = getAllEdges();
        int total = 0;
        foreach (UnityEngine.GameObject edge in aristas)
        {
            arista = (Edge) edge.GetComponent("Edge");
            if ((arista.origin.name == n1.name && arista.end.name == n2.name))
            {
                total++;
            }
            else if ((arista.origin.name == n2.name && arista.end.name == n1.name))
            {
                total++;
            }
        }
        return total;
    }
    /// <summary>
    /// Writes the pair's current count onto each of those edges, which graphHasMultiEdges and
    /// getMultiOffset read.
    /// </summary>
    public static void updateMultiTotal(UnityEngine.GameObject n1, UnityEngine.GameObject n2)
    {
        int total = getMultiTotal(n1, n2);
        Edge arista = null;
        UnityScript.Lang.Array aristas = getAllEdges();
        foreach (UnityEngine.GameObject edge in aristas)
        {
            arista = (Edge) edge.GetComponent("Edge");
            if (arista.origin.name == n1.name && arista.end.name == n2.name)
            {
                arista.multi_total = total;
            }
            else if (arista.origin.name == n2.name && arista.end.name == n1.name)
            {
                arista.multi_total = total;
            }
        }
    }
    /// <summary>
    /// Refreshes both the count and the indexes for one node pair; redraw the pair's edges
    /// afterwards so the offsets take effect.
    /// </summary>
    public static void updateMultiEdge(UnityEngine.GameObject n1, UnityEngine.GameObject n2)
    {
        updateMultiTotal(n1, n2);
        updateMultiIndex(n1, n2);
    }   
    /// <summary>
    /// Joins three localized words with ", ", for example directed, weighted, simple. Any loop or
    /// parallel edge makes the last word multigraph.
    /// </summary>
    public static string getGraphType(bool directed, bool weighted)
    {
        string type = string.Empty;
        if (directed)
        {
            type += _t("directed");
        }
        else
        {
            type += _t("undirected");
        }
        type += ", ";
        if (weighted)
        {
            type += _t("weighted");
        }
        else
        {
            type += _t("unweighted");
        }
        type += ", ";
        if (graphHasLoops() || graphHasMultiEdges())
        {
            type += _t("multigraph");
        }
        else
        {
            type += _t("simple");
        }
        return type;
    }

    /// <summary>
    /// Accepts an escape press only if more than 0.2 seconds have passed since the last accepted
    /// one, and records the time of each accepted press.
    /// </summary>
    public static bool backButtonPressed()
    {
        if (UnityEngine.Input.GetKeyDown("escape") && UnityEngine.Time.time - hardware_back_time > 0.2F)
        {
            hardware_back_time = UnityEngine.Time.time;
            return true;
        }        
        return false;
    }
    /// <summary>
    /// Drops the last five characters of dataPath, then everything from the last "/". For example,
    /// ".../dir/name12345" becomes ".../dir". If no "/" remains, Substring with -1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string getDocumentsPath()
    {
        string parent = UnityEngine.Application.dataPath.Substring(0, (UnityEngine.Application.dataPath.Length - 5));
        parent = parent.Substring(0, parent.LastIndexOf("/"));
        return parent;
    }
    public static string rgb255(UnityEngine.Color color)
    {
        float r = color.r * 255.0F;
        float g = color.g * 255.0F;
        float b = color.b * 255.0F;
        // Channels are scaled to 0–255 without rounding, and invariant culture keeps "." as the
        // decimal mark; for example, r = 0.5 prints as 127.5.
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "rgb({0},{1},{2})", r, g, b);
    }
    /// <summary>
    /// Returns the width and height of the live nodes' bounding box as strings, with each
    /// coordinate truncated to int first. For example, x values 1.7 and 10.2 give 10 - 1 = "9". No
    /// nodes gives "0" and "0".
    /// </summary>
    public static UnityScript.Lang.Array getGraphDimensions()
    {
        UnityScript.Lang.Array dimensions = new UnityScript.Lang.Array(2);
        int min_x = 0;
        int min_y = 0;
        int max_x = 0;
        int max_y = 0;
        int i = 0;
        UnityScript.Lang.Array nodes = getAllNodes();
        foreach (UnityEngine.GameObject nodo in nodes)
        {
            // i == 0 seeds all four bounds from the first node; later nodes are compared against
            // the already-truncated bounds.
            if (i == 0 || min_x > nodo.transform.position.x)
            {
                min_x = (int) nodo.transform.position.x;
            }
            if (i == 0 || min_y > nodo.transform.position.y)
            {
                min_y = (int) nodo.transform.position.y;
            }
            if (i == 0 || max_x < nodo.transform.position.x)
            {
                max_x = (int) nodo.transform.position.x;
            }
            if (i == 0 || max_y < nodo.transform.position.y)
            {
                max_y = (int) nodo.transform.position.y;
            }
            i++;
        }
        dimensions[0] = string.Empty + (max_x - min_x);
        dimensions[1] = string.Empty + (max_y - min_y);
        return dimensions;
    }
    public static void showLoading()
    {
        // Looks up the object named Loading on every call; it must exist and carry a Renderer.
        UnityEngine.GameObject loadingImage = UnityEngine.GameObject.Find("Loading");
        loadingImage.GetComponent<UnityEngine.Renderer>().enabled = true;        
    }
    public static void hideLoading()
    {
        UnityEngine.GameObject loadingImage = UnityEngine.GameObject.Find("Loading");
        loadingImage.GetComponent<UnityEngine.Renderer>().enabled = false;
    }
    public static void enableButton(UnityEngine.UI.Button b) {
        // Acts only when the state changes, making the button interactable and setting its normal
        // and highlighted colours to black.
        if(!(b.IsInteractable())) {
            b.interactable = true;            
            UnityEngine.UI.ColorBlock colorVar = b.colors;
            colorVar.normalColor = UnityEngine.Color.black;
            colorVar.highlightedColor = UnityEngine.Color.black;
            b.colors = colorVar;
        }
    }
    public static void disableButton(UnityEngine.UI.Button b) {
        // Acts only when the button is interactable, switching it off and setting the disabled
        // colour to black at 20 percent alpha.
        if(b.IsInteractable()) {
            b.interactable = false;            
            UnityEngine.UI.ColorBlock colorVar = b.colors;
            colorVar.normalColor = UnityEngine.Color.black;
            colorVar.highlightedColor = UnityEngine.Color.black;
            colorVar.disabledColor = new UnityEngine.Color(0,0,0,0.2F);
            b.colors = colorVar;
           
        }
    }
    /// <summary>
    /// Sets the normal and highlighted colours together; the ColorBlock is a copy, so it must be
    /// assigned back.
    /// </summary>
    public static void colorButton(UnityEngine.UI.Button b, UnityEngine.Color c) {        
        UnityEngine.UI.ColorBlock colorVar = b.colors;
        colorVar.normalColor = c;
        colorVar.highlightedColor = c;
        b.colors = colorVar;
    }
    /// <summary>
    /// Returns true when mouse button 0 is not held. Otherwise it returns whether the pointer is
    /// off the UI, checking the mouse in the Windows and macOS editors and the first touch's finger
    /// elsewhere.
    /// </summary>
    public static bool validClick() {        
        if(UnityEngine.Input.GetMouseButton(0)) {
            if(UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor) {                   
                return !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
            } else {                
                return !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(UnityEngine.Input.GetTouch(0).fingerId);            
            }        
        }
        return true;
    }
    /// <summary>
    /// Shows or hides over 0.1 seconds, or instantly when immediate is set.
    /// </summary>
    public static void setVisibleUI(UnityEngine.GameObject element, bool show, bool immediate) {
        float seconds = 0.1f;
        if(immediate) {
            seconds = 0f;
        }
        setVisibleUITime(element, show, seconds);
    }
    public static void setVisibleUITime(UnityEngine.GameObject element, bool show, float seconds) {   
         
        // Makes sure the element has a CanvasGroup, since the fades and the alpha checks below
        // work through its alpha.
        UnityEngine.CanvasGroup cg = (UnityEngine.CanvasGroup) element.GetComponent(typeof (UnityEngine.CanvasGroup));        
        if (!cg) {            
            element.AddComponent(typeof (UnityEngine.CanvasGroup));
            cg = (UnityEngine.CanvasGroup) element.GetComponent(typeof (UnityEngine.CanvasGroup));
            if(show) { //Se hace invisible para que no haya parpadeo antes de aparecer
                cg.alpha = 0f;
            }            
        }
        GUIFadeIn fi1 = null;
        GUIFadeOut fo1 = null;
        fi1 = (GUIFadeIn) element.GetComponent(typeof (GUIFadeIn));
        fo1 = (GUIFadeOut) element.GetComponent(typeof (GUIFadeOut));
        if (show)        
        {            
            // Showing cancels a running fade-out at once. DestroyImmediate removes it within this
            // call rather than at the end of the frame.
            if (fo1)
                UnityEngine.GameObject.DestroyImmediate(fo1);
            // If a fade-in already exists, nothing else happens; otherwise the element is
            // activated and faded in only when it is not already at full alpha.
            if (!fi1)
            {
                element.SetActive(true);
                if (cg.alpha < 1)
                {
                    // A zero duration sets alpha directly; otherwise a GUIFadeIn is attached with
                    // the requested seconds.
                    if (seconds == 0)
                    {
                        cg.alpha = 1;
                    }
                    else
                    {
                        element.AddComponent(typeof (GUIFadeIn));
                        ((GUIFadeIn) element.GetComponent(typeof (GUIFadeIn))).seconds = seconds;
                    }
                }
                    
            }
        }
        else
        {
            // Hiding cancels a running fade-in the same way.
            if (fi1)                
                UnityEngine.GameObject.DestroyImmediate(fi1);           
            // Nothing happens if a fade-out is already attached or the element is already fully
            // transparent.
            if (!fo1 && cg.alpha > 0)
            {
                // An instant hide zeroes alpha and deactivates the element here; a timed hide
                // leaves it active and attaches a GUIFadeOut with the requested seconds.
                if (seconds == 0)
                {
                    cg.alpha = 0;
                    element.SetActive(false);
                }
                else
                {
                    element.AddComponent(typeof (GUIFadeOut));
                    ((GUIFadeOut) element.GetComponent(typeof (GUIFadeOut))).seconds = seconds;
                }
            }                
        }
    }
}
