/// <summary>
/// The algorithms that Algorithm can step through, in the order of Algorithm.getName.
/// </summary>
public enum algorithms
{
	Depth_first,
	Breadth_first,
	Connectivity,
	Coloring,
	BFS_coloring,
	Dijkstra,
	A_star,
	DFS_tree,
	BFS_tree,
	Prim,
	Kruskal,
	Bridges,
	Articulation,
	Eulerian,
	Semi_eulerian,
	Is_tree,
	Tarjan_components,
	Bipartite,
	Complete,
	Tree_center_unweighted,
	Tree_center_weighted,
	Tree_radius,
	Tree_diameter,
	Tree_node_eccentricity,
	Tree_centroid,
	Complement,
	Fleury,
	FordFulkerson
}

/// <summary>
/// The graph families that SpecialGraph builds, in the order of SpecialGraph.getName.
/// </summary>
public enum graphs
{
	Complete,
	Cycle,
	Wheel,
	Petersen,
	Herschel,
	Bipartite,
	Star,
	Grotzsch,
	Platonic,
	Grid
}

/// <summary>
/// What the main screen is doing; Algorithm.rewind puts it back to Before_algorithm.
/// </summary>
public enum main_state
{
	Before_algorithm
}
