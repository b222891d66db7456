// Stand-in for NGUI's UIPanel, UIDraggablePanel and UIGrid: the panel's constraint, the dragged content's bounds and the grid layout.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// How far the content must move to sit inside the clip area: no widgets are measured, so it always fits.
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max) { return Vector3.zero; }
}

public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	// Called by whoever drives a drag, when the drag ends.
	public OnDragFinished onDragFinished;
	public bool repositionClipping;
	// The content's bounds: no widgets are measured here.
	public Bounds bounds;

	public UIPanel panel
	{
		get
		{
			UIPanel p = GetComponent<UIPanel>();
			return p != null ? p : gameObject.AddComponent<UIPanel>();
		}
	}

	// No art to scroll: the amount changes nothing the scripts read.
	public void SetDragAmount(float x, float y, bool updateScrollbars) { }
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;

	// Lays the active children out in a column, one cell apart, downwards.
	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(0f, -cellHeight * i++, t.localPosition.z);
		}
	}
}
