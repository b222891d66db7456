// Stand-in for NGUI's NGUITools: the one helper the scripts call.
using UnityEngine;

public static class NGUITools
{
	// The component on the object or the nearest parent that has one.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		Transform t = go.transform.parent;
		while (comp == null && t != null)
		{
			comp = t.gameObject.GetComponent<T>();
			t = t.parent;
		}
		return comp;
	}
}
