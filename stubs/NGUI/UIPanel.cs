// Stand-in for NGUI's UIPanel, UIDraggablePanel and UIGrid: the clip area, the dragged content's bounds and the grid layout.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// Clip area: x, y centre, z, w size.
	public Vector4 clipRange;

	// How far the content must move to sit inside the clip area (zero when it does).
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector2 areaMin = new Vector2(clipRange.x - clipRange.z * 0.5f, clipRange.y - clipRange.w * 0.5f);
		Vector2 areaMax = new Vector2(clipRange.x + clipRange.z * 0.5f, clipRange.y + clipRange.w * 0.5f);
		Vector2 offset = Vector2.zero;
		for (int i = 0; i < 2; i++)
		{
			// Content larger than the area may move anywhere that keeps the area covered.
			float diff = (max[i] - min[i]) - (areaMax[i] - areaMin[i]);
			if (diff > 0f) { areaMin[i] -= diff; areaMax[i] += diff; }
			if (min[i] < areaMin[i]) offset[i] += areaMin[i] - min[i];
			if (max[i] > areaMax[i]) offset[i] -= max[i] - areaMax[i];
		}
		return offset;
	}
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
