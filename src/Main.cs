using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using UnityEngine;
using Vectrosity;

/// <summary>
/// The component on the main camera that owns the graph on the canvas: it creates and removes nodes
/// and edges, keeps their degrees, selection colours and labels, reads a saved graph back and shows
/// the loading indicator while showLoading is set.
/// </summary>
[System.Serializable]
public class Main : MonoBehaviour
{
	public bool algorithm_needs_start_node;
	public bool algorithm_needs_end_node;
	public GameObject algorithm_start_node;
	public GameObject algorithm_end_node;
	public bool settings_edge_weights;
	public bool settings_directed;
	public bool settings_grid;
	public bool showLoading;
	public main_state state;
	/// <summary>
	/// The last message for the user, such as why an edge was refused.
	/// </summary>
	public string message = "";
	public int last_node_id = 0;
	public int last_edge_id = 0;

	public static string _t(string text)
	{
		return Localizer.t(text) + string.Empty;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (showLoading)
			Api.showLoading();
		else
			Api.hideLoading();
	}

	/// <summary>
	/// A child with a TextMesh (and its renderer) or a plain renderer, at the parent's position.
	/// </summary>
	GameObject addChild(GameObject parent, string name, bool text, bool visible)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		((Renderer)child.AddComponent(typeof(MeshRenderer))).enabled = visible;
		if (text)
			((TextMesh)child.AddComponent(typeof(TextMesh))).color = Color.black;
		return child;
	}

	/// <summary>
	/// Creates a node tagged "Node" with a white fill, its label and its hidden custom and degree
	/// labels, and draws its border.
	/// </summary>
	public virtual GameObject createNode(string name, Vector3 position, string label)
	{
		GameObject node = new GameObject(name);
		node.tag = "Node";
		node.transform.position = position;
		node.AddComponent(typeof(Node));
		((Renderer)node.AddComponent(typeof(MeshRenderer))).material.color = Color.white;
		((TextMesh)addChild(node, "node_label", true, true).GetComponent(typeof(TextMesh))).text = label;
		addChild(node, "custom_label", true, false);
		addChild(node, "custom_background", false, false);
		addChild(node, "degree_label", true, false);
		addChild(node, "degree_background", false, false);
		Api.updateNodeDegreeLabel(node, settings_directed);
		Api.drawNodeBorder(node, Api.getNodeScale(node));
		int id;
		if (int.TryParse(name, out id) && id > last_node_id)
			last_node_id = id;
		return node;
	}

	/// <summary>
	/// Joins origin to end (the same node for a loop). With check set, a fifth edge between the same
	/// pair is refused: message says why and null is returned.
	/// </summary>
	public virtual GameObject createEdge(GameObject origin, GameObject end, float weight, string label, bool check)
	{
		if (check && Api.getMultiTotal(origin, end) >= 4)
		{
			message = _t("Can't add more than 4 edges between the same pair of nodes");
			return null;
		}
		last_edge_id++;
		GameObject edge = new GameObject(string.Empty + last_edge_id);
		edge.tag = "Edge";
		Edge attr = (Edge)edge.AddComponent(typeof(Edge));
		attr.origin = origin;
		attr.end = end;
		attr.weight = weight;
		attr.label = label;
		attr.directed = settings_directed;
		attr.line = new VectorLine("Line_" + edge.name, new Vector3[2], Api.getLineMaterial(), Api.widthp(0.2f));
		attr.line.SetColor(Color.black);
		addChild(edge, "w" + edge.name, true, settings_edge_weights);
		addChild(edge, "el" + edge.name, true, true);
		updateDegrees(attr, 1);
		Api.updateMultiEdge(origin, end);
		Api.redrawEdgesBetween(origin, end);
		return edge;
	}

	void updateDegrees(Edge attr, int change)
	{
		Node origin = (Node)attr.origin.GetComponent("Node");
		Node end = (Node)attr.end.GetComponent("Node");
		origin.degree += change;
		end.degree += change;
		origin.outdegree += change;
		end.indegree += change;
		Api.updateNodeDegreeLabel(attr.origin, settings_directed);
		Api.updateNodeDegreeLabel(attr.end, settings_directed);
	}

	/// <summary>
	/// Takes the edge out of the graph; the parallel edges left between its ends are renumbered and
	/// redrawn.
	/// </summary>
	public virtual void removeEdge(GameObject edge)
	{
		Edge attr = (Edge)edge.GetComponent("Edge");
		attr.removed = true;
		VectorLine.Destroy(ref attr.line);
		updateDegrees(attr, -1);
		Destroy(edge);
		Api.updateMultiEdge(attr.origin, attr.end);
		Api.redrawEdgesBetween(attr.origin, attr.end);
	}

	/// <summary>
	/// Sets the weight from its text ("2.5", or "2,5" as a Spanish device writes it); text that is no
	/// number leaves the weight as it was.
	/// </summary>
	public virtual void setEdgeWeight(GameObject edge, string text)
	{
		Edge attr = (Edge)edge.GetComponent("Edge");
		float weight;
		if (float.TryParse(text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out weight))
			attr.weight = weight;
		Api.redrawEdge(edge);
	}

	/// <summary>
	/// Shows or hides the weight text of every edge.
	/// </summary>
	public virtual void enableWeights(bool show)
	{
		foreach (GameObject edge in Api.getAllEdges())
			edge.transform.Find("w" + edge.name).GetComponent<Renderer>().enabled = show;
	}

	/// <summary>
	/// Selects the node in the colours given (toggle flips the selection instead); a node that ends
	/// unselected goes back to a white fill and a black label.
	/// </summary>
	public virtual void selectNode(GameObject node, Color color, Color label_color, bool toggle)
	{
		Node attr = (Node)node.GetComponent("Node");
		attr.selected = toggle ? !attr.selected : true;
		if (attr.selected)
			setNodeColor(node, color, label_color);
		else
			setNodeColor(node, Color.white, Color.black);
	}

	public virtual void setNodeColor(GameObject node, Color color, Color label_color)
	{
		node.GetComponent<Renderer>().material.color = color;
		((TextMesh)node.transform.Find("node_label").GetComponent(typeof(TextMesh))).color = label_color;
	}

	public virtual Color getNodeColor(GameObject node)
	{
		return node.GetComponent<Renderer>().material.color;
	}

	public virtual GameObject getFirstSelectedNode()
	{
		foreach (GameObject node in Api.getAllNodes())
			if (((Node)node.GetComponent("Node")).selected)
				return node;
		return null;
	}

	public virtual void unselectAllNodes()
	{
		foreach (GameObject node in Api.getAllNodes())
		{
			((Node)node.GetComponent("Node")).selected = false;
			setNodeColor(node, Color.white, Color.black);
		}
	}

	public virtual void unselectAllEdges()
	{
		foreach (GameObject edge in Api.getAllEdges())
		{
			((Edge)edge.GetComponent("Edge")).selected = true;
			Api.selectEdge(edge, Color.black, true);
		}
	}

	/// <summary>
	/// Empties the canvas: every edge and node leaves the graph.
	/// </summary>
	public virtual void clearGraph()
	{
		foreach (GameObject edge in GameObject.FindGameObjectsWithTag("Edge"))
		{
			Edge attr = (Edge)edge.GetComponent("Edge");
			attr.removed = true;
			VectorLine.Destroy(ref attr.line);
			Destroy(edge);
		}
		foreach (GameObject node in GameObject.FindGameObjectsWithTag("Node"))
		{
			Node attr = (Node)node.GetComponent("Node");
			attr.removed = true;
			VectorLine.Destroy(ref attr.border);
			Destroy(node);
		}
		algorithm_start_node = null;
		algorithm_end_node = null;
		last_node_id = 0;
	}

	public virtual GameObject getNodeByName(string name)
	{
		foreach (GameObject node in Api.getAllNodes())
			if (node.name == name)
				return node;
		return null;
	}

	static float readFloat(XmlElement element, string attribute)
	{
		return float.Parse(element.GetAttribute(attribute), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Builds the graph that the XML holds on an empty canvas, with its settings (weights, directed,
	/// grid, zoom), and clears showLoading at its end.
	/// </summary>
	public virtual IEnumerator unserializeGraph(string xml)
	{
		clearGraph();
		XmlDocument document = new XmlDocument();
		document.LoadXml(xml);
		XmlElement graph = document.DocumentElement;
		settings_edge_weights = graph.GetAttribute("use_weights") == "yes";
		settings_directed = graph.GetAttribute("directed") == "yes";
		settings_grid = graph.GetAttribute("grid") == "yes";
		if (graph.HasAttribute("zoom"))
			Camera.main.orthographicSize = readFloat(graph, "zoom");
		foreach (XmlElement element in graph.SelectNodes("nodes/node"))
		{
			GameObject node = createNode(element.GetAttribute("name"), new Vector3(readFloat(element, "x"), readFloat(element, "y"), readFloat(element, "z")), element.GetAttribute("label"));
			float scale = element.HasAttribute("scale") ? readFloat(element, "scale") : 1;
			((Node)node.GetComponent("Node")).radius = scale;
			node.transform.localScale = new Vector3(scale, scale, scale);
			Api.drawNodeBorder(node, scale);
		}
		XmlElement nodes = (XmlElement)graph.SelectSingleNode("nodes");
		int saved_last_id;
		if (nodes != null && int.TryParse(nodes.GetAttribute("last_node_id"), out saved_last_id) && saved_last_id > last_node_id)
			last_node_id = saved_last_id;
		yield return new WaitForEndOfFrame();
		foreach (XmlElement element in graph.SelectNodes("edges/edge"))
		{
			createEdge(getNodeByName(element.GetAttribute("origin")), getNodeByName(element.GetAttribute("end")), readFloat(element, "weight"), element.GetAttribute("label"), false);
		}
		enableWeights(settings_edge_weights);
		Api.drawGrid(settings_grid, true);
		yield return new WaitForEndOfFrame();
		showLoading = false;
	}
}
