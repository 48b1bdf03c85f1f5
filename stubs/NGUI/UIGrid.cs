// Stand-in for NGUI's UIGrid, UIScrollView and UIScrollBar.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;   // cells per line before wrapping; 0 = one line
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = false;

	// As in NGUI, an enabled grid lays its children out once and switches itself off;
	// the game re-enables it after adding children.
	protected void Start() { Reposition(); enabled = false; }
	protected void Update() { Reposition(); enabled = false; }

	// Children in order, left to right then downwards (Horizontal) or top to bottom then rightwards (Vertical).
	public void Reposition()
	{
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (hideInactive && !t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, 0f - cellHeight * y, z)
				: new Vector3(cellWidth * y, 0f - cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; y++; }
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	// Scrolls back to the start. The host never drags a view, so it is always there already.
	public void ResetPosition() { }
}

public class UIScrollBar : MonoBehaviour
{
	public float value;          // scroll position, 0..1
	public float barSize = 1f;   // thumb size, 0..1 (the game shows hp/levels with it)
}
