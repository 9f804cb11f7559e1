// Stand-in for NGUI's UIGrid and UIScrollView (NGUI not available): the grid lays its active children out in cells; the scroll view keeps its drag amount.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// cells per line before wrapping; 0 = one line
	public int maxPerLine;

	// an enabled grid lays its children out on the next frame, then rests
	void Update()
	{
		Reposition();
		enabled = false;
	}

	public void Reposition()
	{
		int index = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			int along = maxPerLine > 0 ? index % maxPerLine : index;
			int across = maxPerLine > 0 ? index / maxPerLine : 0;
			child.localPosition = new Vector3(cellWidth * along, -cellHeight * across, child.localPosition.z);
			index++;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();
	public OnDragNotification onDragStarted;

	/// no pointer here, so nothing is ever being dragged
	public bool isDragging => false;
	/// 0..1 on each axis: how far the content is scrolled
	public Vector2 dragAmount { get; private set; }

	public void SetDragAmount(float x, float y, bool updateScrollbars) => dragAmount = new Vector2(Mathf.Clamp01(x), Mathf.Clamp01(y));
}
