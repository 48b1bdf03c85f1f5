// Stand-in for NGUI's UIButton and for UICamera's click: the host clicks a widget with UICamera.Click(go).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	// A disabled button takes no clicks.
	public bool isEnabled = true;
}

public static class UICamera
{
	// The host's click: sends "OnClick" to the object's scripts, as NGUI does for a touched collider,
	// unless the object is hidden or a UIButton on it is disabled. Returns whether the click got through.
	public static bool Click(GameObject go)
	{
		UIButton button = go.GetComponent<UIButton>();
		if (!go.activeInHierarchy || (button != null && !button.isEnabled)) return false;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
