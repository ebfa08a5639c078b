/*
 * Translates interface text. t looks up the English text in a shared Hashtable and returns the
 * Spanish entry when one exists, and otherwise returns the input unchanged. The table is built on
 * the first t call and filled by createSpanish only when language is Spanish. Start can replace
 * the system language with a stored "language" preference. Because the table is built only once,
 * Start has to run before the first t call, and a later change to language does not rebuild the
 * table.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class Localizer : MonoBehaviour
{
	/// <summary>
	/// Shared by every caller of t. Keys are the English strings exactly as callers pass them, and
	/// values are the Spanish text. It stays null until the first t call creates it.
	/// </summary>
	[NonSerialized]
	public static Hashtable d;
	/// <summary>
	/// Set by t once the table has been built, so the table is filled only once per run.
	/// </summary>
	[NonSerialized]
	public static bool initialized;
	/// <summary>
	/// Taken from the device setting when the class is first used. Start replaces it only when the
	/// stored preference names Spanish or English.
	/// </summary>
	[NonSerialized]
	public static SystemLanguage language = Application.systemLanguage;
	/// <summary>
	/// Recognizes only the exact stored values "Spanish" and "English". Any other stored value, or
	/// no stored key, keeps the system language.
	/// </summary>
	public static void Start()
	{
		if (PlayerPrefs.HasKey("language"))
		{
			if (PlayerPrefs.GetString("language") == "Spanish")
			language = SystemLanguage.Spanish;
			else if (PlayerPrefs.GetString("language") == "English")
			language = SystemLanguage.English;
		}
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Fills d with English-to-Spanish pairs and expects d to exist already, which t ensures by
	/// creating it just before the call. Hashtable.Add throws when a key is already present, so
	/// each English key may appear only once here. If the method throws, initialized stays false
	/// and the next t call starts over with a new table.
	/// </summary>
	public static void createSpanish()
	{
		// The lookup in t is sensitive to case and spacing, so a caller's text must match these
		// keys character for character to get the Spanish value.
		d.Add("About Graphynx", "Acerca de Graphynx");
		d.Add("Selection mode", "Modo de selección");
		d.Add("Dragging mode", "Modo de arrastre");
		d.Add("Tap to add a node", "Toca para añadir un nodo");
		d.Add("Tap on a node to set the edge start", "Toca el nodo inicial de la arista");
		d.Add("Tap on a node to set the edge end", "Toca el nodo final de la arista");
		d.Add("Tap on an element to remove it", "Toca un elemento para borrarlo");
		d.Add("Pinch to zoom", "Pellizca para hacer zoom");
		d.Add("Select the start node", "Selecciona el nodo inicial");
		d.Add("Select the end node", "Selecciona el nodo final");
		// Keys that end in ": " or a space have a Spanish value with the same ending, so any text
		// appended after the translation stays separated.
		d.Add("Algorithm: ", "Algoritmo: ");
		d.Add("Node label:", "Etiqueta:");
		d.Add("Node size:", "Tamaño:");
		d.Add("Weighted graph", "Grafo ponderado");
		d.Add("Snap to grid", "Ajustar a la rejilla");
		d.Add("Show node degrees", "Ver grados de los nodos");
		d.Add("Default edge weight", "Peso de arista por defecto");
		d.Add("Edge weight", "Peso arista");
		d.Add("Edge label", "Etiqueta arista");
		d.Add("Enable weights to set the edge weight", "Activa los pesos para asignar un peso a la arista");
		d.Add("Yes", "Sí");
		// An entry whose Spanish equals its English, like "No" here, returns the same text t gives
		// for an unknown key, so it does not change the result.
		d.Add("No", "No");
		d.Add("Graph type: ", "Tipo de grafo: ");
		d.Add("simple", "simple");
		d.Add("multigraph", "multigrafo");
		d.Add("weighted", "ponderado");
		d.Add("unweighted", "no ponderado");
		d.Add("directed", "dirigido");
		d.Add("undirected", "no dirigido");
		d.Add("Nodes: ", "Nodos: ");
		d.Add("Edges: ", "Aristas: ");
		d.Add("Connected components: ", "Componentes conexas: ");
		d.Add("Eulerian graph: ", "Grafo Euleriano: ");
		d.Add("Semi-Eulerian graph: ", "Grafo semi Euleriano: ");
		d.Add("Degrees: ", "Grados: ");
		d.Add("Adjacency list: ", "Lista de adyacencia: ");
		d.Add("There are unsaved changes. Close graph anyway?", "Hay cambios sin guardar. ¿Quieres cerrar el grafo sin guardarlos?");
		d.Add("There are unsaved changes. Exit anyway?", "Hay cambios sin guardar. ¿Salir de todos modos?");
		d.Add("Done", "Hecho");
		d.Add("Created by:", "Creado por:");
		d.Add("Icons by:", "Iconos por:");
		d.Add("The graph", "El grafo");
		// This key is a sentence fragment. It is looked up on its own, so each part of a joined
		// message needs its own entry to be translated.
		d.Add("already exists, please choose another name", "ya existe, por favor elige otro nombre");
		d.Add("Stats", "Estadísticas");
		d.Add("Select an algorithm", "Selecciona un algoritmo");
		d.Add("(None)", "(Ninguno)");
		d.Add("Select", "Seleccionar");
		// Algorithm names must match the caller's text exactly, including apostrophes, parentheses
		// and asterisks, for the Spanish name to come back.
		d.Add("Depth-first search", "Búsqueda en profundidad");
		d.Add("Breadth-first search", "Búsqueda en anchura");
		d.Add("Count connected components", "Contar componentes conexas");
		d.Add("Greedy coloring", "Coloración greedy");
		d.Add("BFS coloring", "Coloración BFS");
		d.Add("Dijkstra (shortest path)", "Dijkstra (camino mínimo)");
		d.Add("Fleury's algorithm", "Algoritmo de Fleury");
		d.Add("A*/A-star (shortest path, Euclidean distance)", "A*/A-estrella (camino mínimo, distancia Euclídea)");
		d.Add("Settings", "Ajustes");
		d.Add("Special graph settings", "Ajustes del grafo especial");
		d.Add("Delete this graph?", "¿Borrar este grafo?");
		d.Add("Select a graph", "Selecciona un grafo");
		d.Add("New graph", "Nuevo grafo");
		d.Add("Create a special graph", "Crear un grafo especial");
		d.Add("Complete", "Completo");
		d.Add("Cycle", "Ciclo");
		d.Add("Wheel", "Rueda");
		d.Add("Bipartite", "Bipartito");
		d.Add("Star", "Estrella");
		d.Add("Platonic", "Platónico");
		d.Add("Tetrahedron", "Tetraedro");
		d.Add("Grid", "Rejilla");
		d.Add("Columns", "Columnas");
		d.Add("Rows", "Filas");
		d.Add("Cube", "Cubo");
		d.Add("Octahedron", "Octaedro");
		d.Add("Icosahedron", "Icosaedro");
		d.Add("Dodecahedron", "Dodecaedro");
		d.Add("You must create a graph to run this algorithm", "Debes crear un grafo para ejecutar este algoritmo");
		d.Add("Nodes (1st component)", "Nodos (1ª componente)");
		d.Add("Nodes (2nd component)", "Nodos (2ª componente)");
		d.Add("Number of nodes", "Número de nodos");
		d.Add("Open", "Abrir");
		d.Add("Save graph as...", "Guardar grafo como...");
		d.Add("Save", "Guardar");
		d.Add("Cancel", "Cancelar");
		d.Add("Weights represent the Euclidean distance between nodes", "Los pesos representan la distancia euclídea entre los nodos");
		d.Add("Heuristic: Euclidean distance to end node", "Heurística: Distancia euclídea al nodo final");
		d.Add("Inf.", "Inf.");
		d.Add("Can't run this algorithm with negative weights", "No se puede ejecutar este algoritmo con pesos negativos");
		d.Add("Start and end nodes are the same", "El nodo inicial y el final son el mismo");
		d.Add("Current node: ", "Nodo actual: ");
		// Step-by-step fragments start or end with spaces or parentheses so they can be joined
		// around node names and counts. "Node " with a trailing space and "Node" without it are
		// separate keys that map to "Nodo " and "El nodo".
		d.Add("New node found (", "Nuevo nodo encontrado (");
		d.Add("Node stack: ", "Pila de nodos: ");
		d.Add("Node ", "Nodo ");
		d.Add(" already visited", " ya visitado");
		d.Add("All edges visited from node ", "Visitadas todas las aristas del nodo ");
		d.Add("Finished (", "Finalizado (");
		// Singular and plural are separate keys, so the code has to pick the English form, "
		// component)" or " components)", before the lookup.
		d.Add(" component)", " componente)");
		d.Add(" components)", " componentes)");
		d.Add("Finished exploring this component", "Componente explorada por completo");
		d.Add("Finished", "Finalizado");
		d.Add("Adding node ", "Añadiendo nodo ");
		d.Add(" to the queue", " a la cola");
		d.Add("Node queue: ", "Cola de nodos: ");
		d.Add(" already in queue", " ya en la cola");
		d.Add("All edges explored from node ", "Exploradas todas las aristas desde el nodo ");
		d.Add("color", "color");
		d.Add("colors", "colores");
		d.Add(" - Finished exploring this component", " - Finalizada la exploración de esta componente");
		d.Add("Next max. degree is: ", "Próximo grado máximo: ");
		// This key and "There is only one candidate: " further down are separate keys with
		// different Spanish values: this one has no trailing space in Spanish.
		d.Add("here is only one candidate: ", "Sólo hay un candidato");
		d.Add("There are ", "Hay ");
		d.Add(" candidates: ", " candidatos: ");
		d.Add("Calculating error degree for each candidate...", "Calculando grado de error de cada candidato...");
		d.Add(" has an error degree of ", " tiene un grado de error de ");
		d.Add("Max. error degree is: ", "Máximo grado de error es: ");
		d.Add(" has max. error degree", " tiene el maximo grado de error");
		d.Add("Colored node ", "Coloreado el nodo ");
		d.Add("Updating distances from ", "Actualizando distancias desde ");
		d.Add("Current distance: ", "Distancia actual: ");
		d.Add("Updated node ", "Actualizado nodo ");
		d.Add("value", "valor");
		d.Add(" (current distance) + ", " (distancia actual) + ");
		d.Add(" (heuristic)", " (heurística)");
		d.Add("Min. node value is ", "El menor valor de nodo es ");
		d.Add("Next node will be ", "El siguiente nodo será ");
		d.Add("distance", "distancia");
		d.Add("Finished with distance ", "Finalizado con distancia ");
		d.Add("Can't reach node ", "No se puede alcanzar el nodo ");
		d.Add(" in this connected component.", " en esta componente conexa.");
		d.Add("Prim's algorithm (min. spanning tree)", "Algoritmo de Prim (árbol generador mínimo)");
		d.Add("Nodes in tree: ", "Nodos en el árbol: ");
		d.Add("Edge between ", "Arista entre ");
		d.Add(" and ", " y ");
		d.Add(", weight = ", ", peso = ");
		d.Add("Adding edge: ", "Añadiendo arista: ");
		d.Add("Adding node: ", "Añadiendo nodo: ");
		d.Add("Total weight: ", "Peso total: ");
		d.Add("Ford-Fulkerson (max. flow)", "Ford-Fulkerson (flujo máximo)");
		d.Add("Kruskal's algorithm (min. spanning tree)", "Algoritmo de Kruskal (árbol generador mínimo)");
		d.Add("Tree edges:", "Aristas del árbol:");
		d.Add("Tree/forest edges:", "Aristas del árbol/bosque:");
		d.Add("DFS spanning tree", "Árbol generador DFS");
		d.Add("BFS spanning tree", "Árbol generador BFS");
		d.Add("Edges in tree: ", "Aristas en el árbol: ");
		d.Add("Bridge edges", "Aristas puente");
		d.Add("Articulation points", "Puntos de articulación");
		d.Add("Bridge edges:", "Aristas puente:");
		d.Add("Labeling nodes", "Etiquetando nodos");
		// The terms "low" and "disc" stay untranslated inside the Spanish strings.
		d.Add("Updating low of node: ", "Actualizando low del nodo: ");
		d.Add("Bridge edge found", "Encontrada arista puente");
		d.Add("No bridge edges were found", "No se encontraron aristas puente");
		d.Add("No articulation points were found", "No se encontraron puntos de articulación");
		d.Add("Connected graph required", "Se requiere un grafo conexo");
		d.Add("Directed graph required", "Se requiere un grafo dirigido");
		d.Add("Undirected graph required", "Se requiere un grafo no dirigido");
		d.Add("The graph must not contain loops", "El grafo no puede contener aristas bucle");
		d.Add("The graph must not contain multi-edges", "El grafo no puede contener multi-aristas");
		d.Add("Is it Eulerian?", "¿Es Euleriano?");
		d.Add("Is it semi-Eulerian?", "¿Es semi Euleriano?");
		d.Add("Is it a tree?", "¿Es un árbol?");
		d.Add("Is it bipartite?", "¿Es bipartito?");
		d.Add("Is it complete?", "¿Es completo?");
		d.Add("The graph is Eulerian", "El grafo es Euleriano");
		d.Add("The graph is NOT Eulerian", "El grafo NO es Euleriano");
		d.Add("The graph is semi-Eulerian", "El grafo es semi Euleriano");
		d.Add("The graph is NOT semi-Eulerian", "El grafo NO es semi Euleriano");
		d.Add("Node", "El nodo");
		d.Add("has an odd degree", "tiene grado impar");
		d.Add("has an even degree", "tiene grado par");
		d.Add("Degree = ", "Grado = ");
		d.Add("Nodes with odd degree: ", "Nodos con grado impar: ");
		d.Add("Articulation point found", "Encontrado punto de articulación");
		d.Add("is root of DFS and has two or more children", "es raíz del árbol DFS y tiene dos o más hijos");
		d.Add("is not DFS root and low(children) > disc(node)", "no es raíz DFS y low(hijo) > disc(nodo)");
		// The key must match exactly, including its final period, for the translation to be found.
		d.Add("License verification error", "Error de verificación de licencia");
		d.Add("Failed to pass the license check of the Google Play Store.", "No se pudo verificar la licencia con la Google Play Store.");
		d.Add("Please check your Internet connection and restart the app.", "Por favor active su conexion a Internet y reinicie la aplicacion.");
		d.Add("The graph is not a tree", "El grafo no es un árbol");
		d.Add("The graph has at least one cycle", "El grafo tiene al menos un ciclo");
		d.Add("The graph doesn't have cycles", "El grafo no tiene ciclos");
		d.Add("The graph is a tree", "El grafo es un árbol");
		d.Add("Tarjan's algorithm (strongly connected components)", "Algoritmo de Tarjan (componentes fuertemente conexas)");
		d.Add("The graph is bipartite", "El grafo es bipartito");
		d.Add("The graph is NOT bipartite", "El grafo NO es bipartito");
		d.Add("The graph can be colored with 2 colors", "El grafo puede colorearse con 2 colores");
		d.Add("The graph can't be colored with 2 colors", "El grafo no puede colorearse con 2 colores");
		d.Add("All nodes are connected between them", "Todos los nodos están conectados entre ellos");
		d.Add("The graph is NOT complete", "El grafo NO es completo");
		d.Add("The graph is complete", "El grafo es completo");
		d.Add("neighbors", "vecinos");
		d.Add("This node is not connected to all remaining nodes", "Este nodo no está conectado con todos los otros nodos");
		d.Add("Directed graph", "Grafo dirigido");
		d.Add("Component found", "Componente encontrada");
		d.Add("Node visit order: ", "Orden de visita de los nodos: ");
		d.Add("Website", "Sitio web");
		d.Add("Tree: ", "Árbol: ");
		d.Add("Tree center (unweighted graph)", "Centro del árbol (grafo no ponderado)");
		d.Add("Tree center (weighted graph)", "Centro del árbol (grafo ponderado)");
		d.Add("The graph must be a tree", "El grafo debe ser un árbol");
		d.Add("The graph must be weighted", "El grafo debe ser ponderado");
		d.Add("The graph must be unweighted", "El grafo debe ser no ponderado");
		d.Add("The graph must be Eulerian or semi-Eulerian", "El grafo debe ser euleriano o semi euleriano");
		d.Add("Cutting tree leaf", "Podando hoja del árbol");
		d.Add("Tree center found", "Centro del árbol encontrado");
		d.Add("Tree centroid found", "Centroide del árbol encontrado");
		d.Add("Cutting tree leaves...", "Podando hojas del árbol...");
		d.Add("Eccentricity of node", "Excentricidad del nodo");
		d.Add("Minimum eccentricity", "Excentricidad mínima");
		d.Add("Maximum eccentricity", "Excentricidad máxima");
		d.Add("Weight of node", "Peso del nodo");
		d.Add("Minimum weight", "Peso mínimo");
		d.Add("The tree radius is", "El radio del árbol es");
		d.Add("The tree diameter is", "El diámetro del árbol es");
		d.Add("Tree radius", "Radio del árbol");
		d.Add("Tree diameter", "Diámetro del árbol");
		d.Add("Tree node eccentricity", "Excentricidad de un nodo de árbol");
		d.Add("Distance", "Distancia");
		d.Add("Node eccentricity is", "La excentricidad del nodo es");
		d.Add("Distance to node", "Distancia al nodo");
		// The product name appears unchanged in both the key and the translation.
		d.Add("Buy", "Comprar");
		d.Add("This algorithm is available in the full version of Graphynx.", "Este algoritmo está disponible en la versión completa de Graphynx.");
		d.Add("This graph is available in the full version of Graphynx.", "Este grafo está disponible en la versión completa de Graphynx.");
		d.Add("Multi-edges are supported in the full version of Graphynx.", "La versión completa de Graphynx soporta multi-aristas.");
		d.Add("This option is available in the full version of Graphynx.", "Esta opción está disponible en la versión completa de Graphynx.");
		d.Add("Go to the Play Store now?", "¿Ir a la Play Store ahora?");
		d.Add("Go to the App Store now?", "¿Ir a la App Store ahora?");
		d.Add("If you love Graphynx, please rate us!", "Si te gusta Graphynx... ¡por favor, puntúanos!");
		d.Add("Rate app", "Puntuar app");
		d.Add("Maybe later", "Más tarde");
		// "Spanish" and "English" below only translate the displayed names. Start compares the
		// stored preference against the untranslated English words.
		d.Add("Interface mode", "Modo de interfaz");
		d.Add("Phone", "Teléfono");
		d.Add("Tablet", "Tableta");
		d.Add("Language", "Idioma");
		d.Add("Spanish", "Español");
		d.Add("English", "Inglés");
		d.Add("Algorithm speed", "Velocidad del algoritmo");
		d.Add("Normal", "Normal");
		d.Add("Slow", "Lenta");
		d.Add("Very slow", "Muy lenta");
		d.Add("Fast", "Rápida");
		d.Add("Very fast", "Muy rápida");
		d.Add("Tree centroid", "Centroide del árbol");
		d.Add("Complement (inverse) graph", "Grafo complemento (inverso)");
		d.Add("New edge", "Nueva arista");
		d.Add("Adding edge", "Añadiendo arista");
		d.Add("Exploring graph...", "Explorando grafo...");
		d.Add("Eulerian cycle", "Ciclo euleriano");
		d.Add("Eulerian path", "Camino euleriano");
		d.Add("Exploring adjacents of node", "Explorando adyacentes del nodo");
		d.Add("There is only one remaining choice from", "Sólo queda una posible elección desde");
		d.Add("acts as a bridge, let's check the other edges", "actúa como una arista puente, busquemos otras opciones");
		d.Add("is not a bridge, we can choose it", "no es una arista puente, podemos elegirla");
		d.Add("No more adjacents were found", "No se encontraron más adyacentes");
		d.Add("First node with an odd degree", "Primer nodo con grado impar");
		d.Add("First node (random)", "Primer nodo (aleatorio)");
		d.Add("Press the play button to start!", "¡Pulsa el botón de play para empezar!");
		d.Add("There is only one candidate: ", "Sólo hay un candidato: ");
		// The limit of four edges appears here only as text; this class does not enforce it.
		d.Add("Can't add more than 4 edges between the same pair of nodes", "No se pueden añadir más de 4 aristas entre el mismo par de nodos");
		d.Add("is a multi-edge and can't be a bridge", "es una multi-arista y no puede ser un puente");
		d.Add("Export graph as...", "Exportar grafo como...");
		d.Add("Image (PNG)", "Imagen (PNG)");
		d.Add("Vector (SVG)", "Vector (SVG)");
		d.Add("Graph exported succesfully", "Grafo exportado correctamente");
		d.Add("The file is now available through iTunes (Applications/File Sharing/Graphynx).", "Para ver el archivo debes utilizar iTunes (Aplicaciones/Compartir archivos/Grapynx).");
		d.Add("The file has been saved here", "El archivo se ha guardado aquí");
		// A new pair can go anywhere in this method, provided its English key is not already
		// present.
		d.Add("Graph saved succesfully.", "Grafo guardado correctamente.");
	}

	/// <summary>
	/// Returns the Spanish value for text when the table has that key, and otherwise text itself,
	/// typed as object so callers convert or concatenate it. With English selected the table stays
	/// empty, so t("Save") returns "Save"; with Spanish it returns "Guardar". A null argument makes
	/// ContainsKey throw.
	/// </summary>
	public static object t(string text)
	{
		if (!(initialized))
		{
			d = new Hashtable();
			if (language == SystemLanguage.Spanish)
			createSpanish();
			// Set only after createSpanish returns, so a failure while filling the table leaves
			// the flag false.
			initialized = true;
		}
		return (!(d.ContainsKey(text))) ? text : d[text];
	}
	#pragma warning disable 1591
	public virtual void  Main (){}
	#pragma warning restore 1591
}
