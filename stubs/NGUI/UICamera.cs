// Stand-in for NGUI's UICamera (the event system of the UI camera). No rays are cast: the host delivers a click
// or a press to an object with UICamera.Click / UICamera.Press, and they reach it as NGUI's events would.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject selectedObject;

	public LayerMask eventReceiverMask = -1;
	public KeyCode submitKey0;

	/// <summary>
	/// Sends "OnClick" to every script on go, unless it takes no events (see Receives).
	/// </summary>
	public static void Click(GameObject go)
	{
		if (!Receives(go)) return;
		selectedObject = go;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Sends OnPress(pressed). A release reaches any active object, as NGUI hands it to the pressed one.
	/// </summary>
	public static void Press(GameObject go, bool pressed)
	{
		if (pressed ? !Receives(go) : go == null || !go.activeInHierarchy) return;
		if (pressed) selectedObject = go;
		go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// go takes events when it is active, no UIButton on it is disabled, and its layer is in the event mask of
	/// the enabled UI camera (all layers when there is none).
	/// </summary>
	static bool Receives(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		foreach (UIButton button in go.GetComponents<UIButton>())
		{
			if (!button.isEnabled) return false;
		}
		foreach (UICamera cam in FindObjectsOfType<UICamera>())
		{
			if (cam.enabled) return (cam.eventReceiverMask.value & (1 << go.layer)) != 0;
		}
		return true;
	}
}
