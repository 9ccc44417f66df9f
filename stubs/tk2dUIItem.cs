// Stand-in for 2D Toolkit's tk2dUIItem: a button that sends a message by name when clicked and when released.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour {
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName;
	public string SendMessageOnReleaseMethodName;
	bool pressed;

	// Taps reach the button only through its enabled Collider, on an active object.
	public void Click() {
		Collider c = GetComponent<Collider>();
		pressed = c != null && c.enabled && gameObject.activeInHierarchy;
		if (pressed)
			Send(SendMessageOnClickMethodName);
	}

	// Ends a press that Click let through.
	public void Release() {
		if (pressed)
			Send(SendMessageOnReleaseMethodName);
		pressed = false;
	}

	void Send(string method) {
		if (sendMessageTarget != null && !string.IsNullOrEmpty(method))
			sendMessageTarget.SendMessage(method);
	}
}
