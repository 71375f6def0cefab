// Stand-in for the Unity engine, not the engine itself: the object model, script lifecycle and frame
// loop that the game's scripts call, driven by a host (start/). Written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal static int count;
		internal int id = ++count;
		internal bool destroyed, keep;
		public string name;

		// As in Unity, a destroyed object compares equal to null.
		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) && Dead(b) || ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => id;
		public override string ToString() => name;

		public static T Instantiate<T>(T original) where T : Object
		{
			var go = (GameObject)(Object)original;
			return Instantiate(original, go.transform.position, go.transform.rotation);
		}

		/// <summary>A copy of the original's scripts and fields, in the scene, placed where asked.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var from = (GameObject)(Object)original;
			var go = new GameObject(from.name + "(Clone)") { tag = from.tag, active = from.active };
			go.transform.position = position;
			go.transform.rotation = rotation;
			foreach (var c in from.components.Where(c => !(c is Transform)))
				go.Attach((Component)c.MemberwiseClone());
			Engine.Wake(go);
			return (T)(Object)go;
		}

		public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);
		public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).keep = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal bool active = true;
		internal readonly bool inScene;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>A prefab is an asset: not in the scene, found by no search, running no script.</summary>
		public GameObject(string name = "GameObject", bool prefab = false)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			inScene = !prefab;
			if (inScene)
				Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		// A parent only gates activity; positions stay in world space.
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			if (value)
				Engine.Wake(this);
			else
				Engine.Sleep(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			c.id = ++count;
			c.name = name;
			c.destroyed = false;
			if (c is MonoBehaviour mb)
				mb.awake = mb.on = mb.started = false;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName, object value = null) => Deliver(new[] { this }, methodName, value);

		public void BroadcastMessage(string methodName, object value = null) => Deliver(Tree(), methodName, value);

		IEnumerable<GameObject> Tree() => new[] { this }.Concat(Engine.objects.Where(g => g.transform.parent == transform).ToArray().SelectMany(g => g.Tree()));

		static void Deliver(IEnumerable<GameObject> gos, string methodName, object value)
		{
			bool received = false;
			foreach (var go in gos.ToArray())
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
					received |= Engine.Call(mb, methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
		public Quaternion localRotation { get => rotation; set => rotation = value; }

		/// <summary>Turns about the local axes, in degrees.</summary>
		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
		/// <summary>Moves in local space.</summary>
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, on, started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { script = this, method = methodName, at = Engine.now + time });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Invocation { script = this, method = methodName, at = Engine.now + time, every = repeatRate });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.script == this);
		public static void print(object message) => Debug.Log(message);
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}

	/// <summary>The host's side of the engine: the scene's objects, the levels it can load and the frame loop.</summary>
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour script; public string method; public double at; public float every; }

		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static bool quit;
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static double now;
		static bool loading;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Builds a scene, then wakes its active objects once every field that the scene sets is in place.</summary>
		public static void Load(Action build)
		{
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (var go in objects.ToArray())
				Wake(go);
		}

		internal static void LoadLevel(int index)
		{
			foreach (var go in objects.Where(g => !g.keep).ToArray())
				Destroy(go);
			Load(levels[index]);
		}

		/// <summary>Destroys every object, the kept ones too, and what the stand-ins hold for this run.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray())
				Destroy(go);
			invokes.Clear();
			DG.Tweening.Tween.running.Clear();
			Physics.contacts.Clear();
			Input.held.Clear();
			ChartboostAndroid.requests.Clear();
			GoogleIAB.pending.Clear();
			GoogleIAB.owned.Clear();
			quit = false;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !quit; i--)
				Frame();
		}

		public static void Frame()
		{
			now += Time.deltaTime;
			Each(null);
			Physics.Step();
			foreach (var i in invokes.Where(i => i.at <= now + 1e-6).ToArray())
			{
				if (!invokes.Contains(i))
					continue;
				if (i.every > 0)
					i.at += i.every;
				else
					invokes.Remove(i);
				if (!Call(i.script, i.method))
					Debug.LogError("Trying to Invoke method: " + i.method + " couldn't be called.");
			}
			Each("Update");
			DG.Tweening.Tween.StepAll(Time.deltaTime);
			Each("LateUpdate");
			GUI.drawn.Clear();
			Each("OnGUI");
			Input.down.Clear();
		}

		/// <summary>Calls a method on every running script, after its Start if that has not run yet.</summary>
		static void Each(string method)
		{
			foreach (var go in objects.ToArray())
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!go.activeInHierarchy || !mb.enabled || !mb.awake)
						continue;
					if (!mb.started)
					{
						mb.started = true;
						Call(mb, "Start");
					}
					if (method != null && go.activeInHierarchy && mb.enabled)
						Call(mb, method);
				}
		}

		internal static void Wake(GameObject go)
		{
			if (loading || !go.inScene || !go.activeInHierarchy)
				return;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!mb.awake)
				{
					mb.awake = true;
					Call(mb, "Awake");
				}
				if (mb.enabled && !mb.on && go.activeInHierarchy)
				{
					mb.on = true;
					Call(mb, "OnEnable");
				}
			}
		}

		internal static void Sleep(GameObject go)
		{
			foreach (var mb in go.components.OfType<MonoBehaviour>().Where(m => m.on).ToArray())
			{
				mb.on = false;
				Call(mb, "OnDisable");
			}
		}

		internal static void Destroy(GameObject go)
		{
			if (go.destroyed)
				return;
			Sleep(go);
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			objects.Remove(go);
			invokes.RemoveAll(i => i.script.gameObject == go);
		}

		/// <summary>Calls a script's method by name, public or not, with the value converted to its parameter.
		/// An exception in it is logged, as Unity does. False where the script has no such method.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object value = null)
		{
			var key = (mb.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			if (m == null)
				return false;
			var type = m.GetParameters().Select(p => p.ParameterType).FirstOrDefault();
			try
			{
				m.Invoke(mb, type == null ? null : new[] { value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture) });
			}
			catch (Exception e)
			{
				var error = e.InnerException ?? e;
				Debug.LogError(error.GetType().Name + ": " + error.Message + " in " + mb.GetType().Name + "." + name);
			}
			return true;
		}

		/// <summary>Delivers an engine message (collisions, triggers) to an object's scripts; none need have it.</summary>
		internal static void Message(GameObject go, string name, object value)
		{
			foreach (var mb in go.components.OfType<MonoBehaviour>().Where(m => m.awake).ToArray())
				Call(mb, name, value);
		}
	}
}
