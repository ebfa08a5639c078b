/*
 * Exports a directed, weighted two-edge graph with node 2 selected, under a comma-decimal culture
 * and a temporary data path, then parses the SVG. It checks node fills, arrow geometry and text,
 * restores the culture and data path, and deletes the folder afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class ExportTests
{
	[Fact]
	public void ExportWritesTheCanvasAsSVG()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		string data_path = Application.dataPath;
		string documents = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		try
		{
			Scene scene = Graph.Make("1-2:5 2-3:7", directed: true, weighted: true);
			scene.main.selectNode(Graph.Node(scene, "2"), new Color(1, 0.5f, 0.5f), Color.white, false);
			// es-ES writes decimals with commas, so the invariant parsing below only works if the
			// export ignores the current culture.
			CultureInfo.CurrentCulture = new CultureInfo("es-ES");
			Application.dataPath = Path.Combine(documents, "app", "Data");
			string path = scene.main.exportSVG("g");
			// The file lands two folders above dataPath: documents/app/Data gives documents/g.svg.
			Assert.Equal(Path.Combine(documents, "g.svg"), path);

			XmlDocument svg = new XmlDocument();
			svg.Load(path);
			XmlElement[] circles = svg.GetElementsByTagName("circle").Cast<XmlElement>().ToArray();
			// The selected node's 0.5 channels become 127.5, that is, 0.5 × 255.
			Assert.Equal(new[] { "rgb(255,255,255)", "rgb(255,127.5,127.5)", "rgb(255,255,255)" }, circles.Select(c => c.GetAttribute("fill")));
			// Edge 1->2 is its shaft and the two barbs of its arrow, all three meeting at the tip on
			// node 2's border (y flipped like the circle's).
			XmlElement[] paths = svg.GetElementsByTagName("path").Cast<XmlElement>().ToArray();
			Assert.Equal(2, paths.Length);
			// After M and L are dropped, 12 numbers remain: 6 points, as shaft start, tip, then
			// tip and barb end twice.
			float[] d = paths[0].GetAttribute("d").Split(' ').Where(s => s != "M" && s != "L").Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			Assert.Equal(12, d.Length);
			Assert.Equal(new[] { d[2], d[3], d[2], d[3] }, new[] { d[4], d[5], d[8], d[9] });
			float dx = d[2] - float.Parse(circles[1].GetAttribute("cx"), CultureInfo.InvariantCulture);
			float dy = d[3] - float.Parse(circles[1].GetAttribute("cy"), CultureInfo.InvariantCulture);
			Assert.Equal(1.28, Math.Sqrt(dx * dx + dy * dy), 3);
			// The weight texts come before the node labels in the file.
			Assert.Equal("5 7 1 2 3", string.Join(" ", svg.GetElementsByTagName("text").Cast<XmlElement>().Select(t => t.InnerText)));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
			Application.dataPath = data_path;
			if (Directory.Exists(documents)) Directory.Delete(documents, true);
		}
	}
}
