using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Event object added to the game object.
/// </summary>

public class EventListener : MonoBehaviour {

	[HideInInspector]
	public bool clearAfterExecuting;
	[HideInInspector]
	public List<EventDelegate> events = new List<EventDelegate>();

	/// <summary>
	/// Execute all events.
	/// </summary>

	protected void executeEvents()
	{
		EventDelegate.Execute(events);
		// Clearing makes the events one-shot; otherwise every call runs them again.
		if (clearAfterExecuting) events.Clear();
	}
}
