using System;
public static class Program
{
	public static int Main(string[] args)
	{
		Scene scene = Scene.Load();
		foreach (var (k, a, b) in new (graphs, int, int)[] { (graphs.Complete, 5, 0), (graphs.Cycle, 6, 0), (graphs.Wheel, 6, 0), (graphs.Star, 5, 0), (graphs.Bipartite, 3, 4), (graphs.Grid, 3, 4), (graphs.Petersen, 0, 0), (graphs.Herschel, 0, 0), (graphs.Grotzsch, 0, 0), (graphs.Platonic, 1, 0), (graphs.Platonic, 2, 0), (graphs.Platonic, 3, 0), (graphs.Platonic, 4, 0), (graphs.Platonic, 5, 0) })
		{
			scene.BuildSpecialGraph(k, a, b);
			Console.WriteLine(k + " " + a + " " + b + ": " + Api.getAllNodes().length + " nodes " + Api.getAllEdges().length + " edges; degrees " + Api.getGraphDegrees(false) + " frames " + UnityEngine.Time.frameCount);
		}
		return 0;
	}
}
