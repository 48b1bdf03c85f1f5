// Stand-in for NGUI's UIInput and UIToggle: the typed text and the checked state.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}
