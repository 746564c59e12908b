// Stand-in for the racing AI and timing kit: EventCallback, a named message sent with an event to a GameObject.
using UnityEngine;

public class EventCallback {
	GameObject target;
	string methodName;

	public EventCallback(GameObject target, string methodName) {
		this.target = target;
		this.methodName = methodName;
	}

	internal void Send(object e) {
		if (target != null) {
			target.SendMessage(methodName, e);
		}
	}
}
