// Stand-in for NGUI's UIButton and for UICamera's click, press and release: the host clicks a widget with
// UICamera.Click(go), holds it down with UICamera.Press(go, true) and lets it go with UICamera.Press(go, false).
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
		if (!Takes(go)) return false;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	static bool Takes(GameObject go)
	{
		UIButton button = go.GetComponent<UIButton>();
		return go.activeInHierarchy && (button == null || button.isEnabled);
	}

	// The host's press (true) or release (false): sends "OnPress" with it, as NGUI does when a touch goes down on a
	// widget and comes up again, under the same conditions as a click.
	public static bool Press(GameObject go, bool pressed)
	{
		if (!Takes(go)) return false;
		go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
