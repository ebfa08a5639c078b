using UnityEngine;

/// <summary>
/// Scrolling by dragging: while the pointer is held, each call moves the position by the pointer's
/// movement since the previous call, times speed (y follows the pointer, x goes against it, as a
/// finger drags content). Nothing changes while nothing drags.
/// </summary>
public class GUIDrag
{
	static Vector3 last_pointer;
	static bool dragging = false;

	public static Vector2 Update(Vector2 position, int speed)
	{
		if (!Input.GetMouseButton(0))
		{
			dragging = false;
			return position;
		}
		Vector3 pointer = Input.mousePosition;
		if (dragging)
			position = position + new Vector2(last_pointer.x - pointer.x, pointer.y - last_pointer.y) * speed;
		last_pointer = pointer;
		dragging = true;
		return position;
	}
}
