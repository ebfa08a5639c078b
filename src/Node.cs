using Vectrosity;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Component attached to each drawn node. degree counts a loop twice; indegree and outdegree count
/// the directed ends. distance, merit and custom_array are working values of the algorithms, and
/// border is the Vectrosity circle drawn around the node at its radius (the node's scale).
/// </summary>
[System.Serializable]
public class Node: MonoBehaviour
{
	public bool selected;
	public bool removed = false;
	public int degree = 0;
	public int indegree = 0;
	public int outdegree = 0;
	public int error_degree = 0;
	public float distance = 0;
	public float merit = 0;
	public float radius = 1;
	public VectorLine border;
	public Array custom_array = new Array();
	public virtual void  Start ()
	{
	}
	public virtual void  Update ()
	{
	}
}
