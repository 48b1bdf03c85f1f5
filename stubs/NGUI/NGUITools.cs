// Stand-in for NGUI's NGUITools (AddChild).
using UnityEngine;

public static class NGUITools
{
	// Clones prefab under parent with local position, rotation and scale reset; returns the clone.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		Transform t = go.transform;
		t.SetParent(parent.transform, false);
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return go;
	}
}
