/*
 * Holds the state of one graph edge drawn as a Vectrosity line: its two endpoint objects, weight,
 * label, direction, removal and selection flags, and multi-edge position.
 */
using Vectrosity;
using UnityEngine;

[System.Serializable]
public class Edge: MonoBehaviour
{
	public bool selected;
	public GameObject origin;
	public GameObject end;
	public VectorLine line;
	public float weight;
	public string label = "";
	public bool directed;
	public bool removed = false;
	public int multi_index = 0;
	public int multi_total = 0;
	public virtual void  Start ()
	{
    }
	public virtual void  Update ()
	{
	}
	#pragma warning disable 1591
	public virtual void  Main (){}
	#pragma warning restore 1591
}
