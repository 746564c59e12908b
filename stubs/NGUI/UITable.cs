// Stand-in for NGUI (UITable): Reposition lays the active children out in rows of `columns`, each column
// as wide and each row as tall as its largest child (a widget's size is its scale, as in NGUI 2), plus padding.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	// Children in a row before the next row starts; 0 keeps them all in one row.
	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool repositionNow;

	protected void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		List<Transform> items = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf)
				items.Add(t);
		}
		int cols = columns > 0 ? columns : Mathf.Max(items.Count, 1);
		float[] widths = new float[cols];
		float[] heights = new float[(items.Count + cols - 1) / cols];
		for (int i = 0; i < items.Count; i++)
		{
			Vector3 size = items[i].localScale;
			widths[i % cols] = Mathf.Max(widths[i % cols], size.x);
			heights[i / cols] = Mathf.Max(heights[i / cols], size.y);
		}
		float x = 0f;
		float y = 0f;
		for (int i = 0; i < items.Count; i++)
		{
			int c = i % cols;
			if (c == 0 && i > 0)
			{
				x = 0f;
				y += heights[i / cols - 1] + padding.y * 2f;
			}
			items[i].localPosition = new Vector3(x + padding.x, -y - padding.y, items[i].localPosition.z);
			x += widths[c] + padding.x * 2f;
		}
	}
}
