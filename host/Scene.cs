using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene holds for the app: the main camera (Camera + Main), one object with Algorithm,
/// SpecialGraph, FileManager and Localizer, the log Text and its Scrollbar wired into Algorithm, the
/// "Loading" indicator and an EventSystem. Load starts the app afresh; the host and the tests use it.
/// </summary>
public class Scene
{
	public Main main;
	public Algorithm algorithm;
	public SpecialGraph special_graph;
	public FileManager file_manager;
	public GameObject loading;

	/// <summary>
	/// Empties the world and builds the scene, then runs the first frame (every Start). Static fields
	/// start as a new run of the app starts them.
	/// </summary>
	public static Scene Load()
	{
		Frames.Reset();
		Localizer.initialized = false;
		Localizer.language = Application.systemLanguage;
		Scene scene = new Scene();
		GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(Main));
		camera.tag = "MainCamera";
		scene.main = camera.GetComponent<Main>();
		GameObject app = new GameObject("App", typeof(Algorithm), typeof(SpecialGraph), typeof(FileManager), typeof(Localizer));
		scene.algorithm = app.GetComponent<Algorithm>();
		scene.special_graph = app.GetComponent<SpecialGraph>();
		scene.file_manager = app.GetComponent<FileManager>();
		scene.algorithm.textLog = new GameObject("Log", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		scene.algorithm.scrollBar = new GameObject("Scrollbar", typeof(Scrollbar)).GetComponent<Scrollbar>();
		scene.loading = new GameObject("Loading", typeof(MeshRenderer));
		new GameObject("EventSystem", typeof(EventSystem));
		Frames.Run(1);
		return scene;
	}

	/// <summary>Runs one frame (the Start of components just added), then frames until no coroutine is waiting.</summary>
	public void RunUntilIdle()
	{
		Frames.Run(1);
		Frames.RunUntil(() => Frames.idle);
	}

	/// <summary>Starts the routine on owner and runs frames until it and all it started are done.</summary>
	public void Run(MonoBehaviour owner, IEnumerator routine)
	{
		Coroutine co = owner.StartCoroutine(routine);
		Frames.RunUntil(() => co.done && Frames.idle);
	}

	/// <summary>One tap on "next": Algorithm.next() as a coroutine, with the frames it takes.</summary>
	public void Step()
	{
		Run(algorithm, algorithm.next());
	}

	/// <summary>
	/// As the special graph screen does: empties the canvas, sets showLoading and starts the builder
	/// of that family, then runs frames until it is done.
	/// </summary>
	public void BuildSpecialGraph(graphs kind, int first, int second)
	{
		main.clearGraph();
		main.showLoading = true;
		SpecialGraph s = special_graph;
		switch (kind)
		{
			case graphs.Complete: s.StartCoroutine(s.createComplete(first)); break;
			case graphs.Cycle: s.StartCoroutine(s.createCycle(first)); break;
			case graphs.Wheel: s.StartCoroutine(s.createWheel(first)); break;
			case graphs.Star: s.StartCoroutine(s.createStar(first)); break;
			case graphs.Bipartite: s.StartCoroutine(s.createBipartite(first, second)); break;
			case graphs.Grid: s.StartCoroutine(s.createGrid(first, second)); break;
			case graphs.Petersen: s.createPetersen(); break;
			case graphs.Herschel: s.createHerschel(); break;
			case graphs.Grotzsch: s.createGrotzsch(); break;
			case graphs.Platonic: s.createPlatonic(first); break;
		}
		RunUntilIdle();
	}
}
