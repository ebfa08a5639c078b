using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using UnityEngine;
using Vectrosity;

/// <summary>
/// The component on the main camera that owns the graph on the canvas: it creates and removes nodes
/// and edges, keeps their degrees, selection colours and labels, writes the graph as XML and reads a
/// saved graph back, exports it as SVG and shows the loading indicator while showLoading is set.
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
			message = Api._t("Can't add more than 4 edges between the same pair of nodes");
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

	/// <summary>
	/// The graph on the canvas as the XML that unserializeGraph reads: its settings (weights,
	/// directed, grid, zoom), last_node_id, every node with its name, label, position and scale, and
	/// every edge with its ends, weight and its label when it has one. Numbers use the invariant
	/// culture.
	/// </summary>
	public virtual string serializeGraph()
	{
		CultureInfo invariant = CultureInfo.InvariantCulture;
		XmlDocument document = new XmlDocument();
		document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
		XmlElement graph = (XmlElement)document.AppendChild(document.CreateElement("graph"));
		graph.SetAttribute("use_weights", settings_edge_weights ? "yes" : "no");
		graph.SetAttribute("directed", settings_directed ? "yes" : "no");
		graph.SetAttribute("grid", settings_grid ? "yes" : "no");
		graph.SetAttribute("zoom", Camera.main.orthographicSize.ToString(invariant));
		XmlElement nodes = (XmlElement)graph.AppendChild(document.CreateElement("nodes"));
		nodes.SetAttribute("last_node_id", string.Empty + last_node_id);
		foreach (GameObject node in Api.getAllNodes())
		{
			XmlElement element = (XmlElement)nodes.AppendChild(document.CreateElement("node"));
			Vector3 position = node.transform.position;
			element.SetAttribute("name", node.name);
			element.SetAttribute("label", Api.getNodeLabel(node));
			element.SetAttribute("x", position.x.ToString(invariant));
			element.SetAttribute("y", position.y.ToString(invariant));
			element.SetAttribute("z", position.z.ToString(invariant));
			element.SetAttribute("scale", ((Node)node.GetComponent("Node")).radius.ToString(invariant));
		}
		XmlElement edges = (XmlElement)graph.AppendChild(document.CreateElement("edges"));
		foreach (GameObject edge in Api.getAllEdges())
		{
			Edge attr = (Edge)edge.GetComponent("Edge");
			XmlElement element = (XmlElement)edges.AppendChild(document.CreateElement("edge"));
			element.SetAttribute("origin", attr.origin.name);
			element.SetAttribute("end", attr.end.name);
			element.SetAttribute("weight", attr.weight.ToString(invariant));
			if (!string.IsNullOrEmpty(attr.label))
				element.SetAttribute("label", attr.label);
		}
		return document.OuterXml;
	}

	static void writeSVGText(XmlWriter svg, Transform text, float size)
	{
		TextMesh mesh = (TextMesh)text.GetComponent(typeof(TextMesh));
		svg.WriteStartElement("text");
		svg.WriteAttributeString("x", text.position.x.ToString(CultureInfo.InvariantCulture));
		svg.WriteAttributeString("y", (-text.position.y).ToString(CultureInfo.InvariantCulture));
		svg.WriteAttributeString("font-size", size.ToString(CultureInfo.InvariantCulture));
		svg.WriteAttributeString("text-anchor", "middle");
		svg.WriteAttributeString("dominant-baseline", "central");
		svg.WriteAttributeString("fill", Api.rgb255(mesh.color));
		svg.WriteString(mesh.text);
		svg.WriteEndElement();
	}

	/// <summary>
	/// Writes the canvas as filename.svg into Api.getDocumentsPath() (made when missing) and returns
	/// its full path: the nodes' box from Api.getGraphDimensions plus a margin, in scene units at 20
	/// pixels each, with y flipped (up in the scene, down in SVG). Every edge line is drawn as its
	/// segments (point pairs) in its colour with its weight text (while weights are on) and label;
	/// every node as a circle at its border radius with its fill, border colour and label.
	/// </summary>
	public virtual string exportSVG(string filename)
	{
		CultureInfo invariant = CultureInfo.InvariantCulture;
		float margin = 8;
		UnityScript.Lang.Array nodes = Api.getAllNodes();
		UnityScript.Lang.Array dimensions = Api.getGraphDimensions();
		float width = float.Parse((string)dimensions[0], invariant) + (2 * margin);
		float height = float.Parse((string)dimensions[1], invariant) + (2 * margin);
		// The box starts where getGraphDimensions measures it from: the least x and the greatest y,
		// truncated to int.
		float left = 0;
		float top = 0;
		for (int i = 0; i < nodes.length; i++)
		{
			Vector3 position = ((GameObject)nodes[i]).transform.position;
			left = (i == 0 || position.x < left) ? position.x : left;
			top = (i == 0 || position.y > top) ? position.y : top;
		}
		string folder = Api.getDocumentsPath();
		System.IO.Directory.CreateDirectory(folder);
		string path = System.IO.Path.Combine(folder, filename + ".svg");
		using (XmlWriter svg = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
		{
			svg.WriteStartElement("svg", "http://www.w3.org/2000/svg");
			svg.WriteAttributeString("width", (width * 20).ToString(invariant));
			svg.WriteAttributeString("height", (height * 20).ToString(invariant));
			svg.WriteAttributeString("viewBox", string.Format(invariant, "{0} {1} {2} {3}", (int)left - margin, -(int)top - margin, width, height));
			foreach (GameObject edge in Api.getAllEdges())
			{
				Edge attr = (Edge)edge.GetComponent("Edge");
				System.Text.StringBuilder d = new System.Text.StringBuilder();
				Vector3[] points = attr.line.points3;
				for (int i = 0; i + 1 < points.Length; i += 2)
					d.AppendFormat(invariant, "M {0} {1} L {2} {3} ", points[i].x, -points[i].y, points[i + 1].x, -points[i + 1].y);
				svg.WriteStartElement("path");
				svg.WriteAttributeString("d", d.ToString().TrimEnd());
				svg.WriteAttributeString("stroke", Api.rgb255(attr.line.color));
				svg.WriteAttributeString("stroke-width", "0.2");
				svg.WriteAttributeString("fill", "none");
				svg.WriteEndElement();
				if (settings_edge_weights)
					writeSVGText(svg, edge.transform.Find("w" + edge.name), 1);
				if (!string.IsNullOrEmpty(attr.label))
					writeSVGText(svg, edge.transform.Find("el" + edge.name), 1);
			}
			foreach (GameObject node in nodes)
			{
				Node attr = (Node)node.GetComponent("Node");
				svg.WriteStartElement("circle");
				svg.WriteAttributeString("cx", node.transform.position.x.ToString(invariant));
				svg.WriteAttributeString("cy", (-node.transform.position.y).ToString(invariant));
				svg.WriteAttributeString("r", (attr.radius + (attr.radius * 0.28f)).ToString(invariant));
				svg.WriteAttributeString("fill", Api.rgb255(getNodeColor(node)));
				svg.WriteAttributeString("stroke", Api.rgb255(attr.border.color));
				svg.WriteAttributeString("stroke-width", "0.2");
				svg.WriteEndElement();
				writeSVGText(svg, node.transform.Find("node_label"), attr.radius);
			}
			svg.WriteEndElement();
		}
		return path;
	}
}
