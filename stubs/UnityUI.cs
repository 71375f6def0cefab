// Stand-in for Unity's UI and event types (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
// the state that the scripts set and read, with nothing drawn. Written from the scripts' calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Slider : Component
	{
		public float value;
	}
}

namespace UnityEngine.Events
{
	/// <summary>The calls that the scene wires to an event, made in order on Invoke.</summary>
	public class UnityEvent
	{
		readonly List<Action> calls = new List<Action>();
		public void AddListener(Action call) => calls.Add(call);
		public void Invoke() => calls.ForEach(call => call());
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>The namespace that the scripts import; no script calls into it.</summary>
	public class EventSystem : MonoBehaviour { }
}
