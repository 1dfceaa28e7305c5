// Stand-in for the Unity engine (namespace UnityEngine): objects, components, scripts and the
// frame loop, plain. No renderer and no real physics. Engine is the host's side: the start and
// the tests register the scenes, load one and run frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public override string ToString() {
			return name;
		}

		public static void DontDestroyOnLoad(Object target) {
			Engine.kept.Add(target as GameObject ?? ((Component)target).gameObject);
		}

		public static T FindObjectOfType<T>() {
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only sets the flag: Unity would also call OnEnable or OnDisable on the object's scripts,
		/// which never happens here.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		/// <summary>Calls the method on every script of this object that declares it.</summary>
		public void SendMessage(string methodName, params object[] values) {
			// A name that no script declares is passed over silently, whereas Unity's SendMessage
			// by default logs an error when nothing receives it.
			foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToArray()) {
				script.Send(methodName, values);
			}
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 forward = new Vector3(0, 0, 1);
		Vector3 offset;

		/// <summary>A child's position is its parent's plus its own offset (no rotation).</summary>
		public Vector3 position {
			get { return parent == null ? offset : parent.position + offset; }
			set { offset = parent == null ? value : value - parent.position; }
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public static void print(object message) {
			Debug.Log(message);
		}

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, -1);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Call { script = this, method = methodName, due = Engine.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			Engine.invokes.RemoveAll(call => call.script == this && call.method == methodName);
		}

		/// <summary>Calls a method found by name, private or not, as Unity does.</summary>
		internal void Send(string methodName, params object[] values) {
			GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, values.Length == 0 ? null : values);
		}
	}

	/// <summary>The host's side of the engine: one builder per build index, frames of 1/30 s.</summary>
	public static class Engine {
		public static Action[] scenes;
		public static int scene;
		public static bool tap, quit;
		public static KeyCode? key;
		internal static double time;
		internal static int request = -1;
		internal static List<GameObject> objects = new List<GameObject>(), kept = new List<GameObject>();
		internal static List<Call> invokes = new List<Call>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal class Call {
			public MonoBehaviour script;
			public string method;
			public double due;
			public float rate;
		}

		/// <summary>Destroys every object not kept, builds the scene and restarts the level time.</summary>
		public static void Load(int index) {
			objects.RemoveAll(o => !kept.Contains(o));
			invokes.RemoveAll(call => !objects.Contains(call.script.gameObject));
			scene = index;
			time = 0;
			scenes[index]();
		}

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds * 30) && !quit; i++) {
				Frame();
			}
		}

		public static void Frame() {
			MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour script in scripts.Where(s => !s.awoken)) {
				script.awoken = true;
				script.Send("Awake");
			}
			foreach (MonoBehaviour script in scripts.Where(s => !s.started)) {
				script.started = true;
				script.Send("Start");
			}
			float step = Time.timeScale / 30;
			foreach (NavMeshAgent agent in Object.FindObjectsOfType<NavMeshAgent>()) {
				agent.Move(step);
			}
			Triggers();
			foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.started)) {
				script.Send("Update");
			}
			time += step;
			for (Call call; (call = invokes.Where(c => c.due <= time).OrderBy(c => c.due).FirstOrDefault()) != null; ) {
				if (call.rate < 0) {
					invokes.Remove(call);
				} else {
					call.due += call.rate;
				}
				call.script.Send(call.method);
			}
			GUI.drawn.Clear();
			foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>()) {
				script.Send("OnGUI");
			}
			key = null;
			tap = false;
			if (request >= 0) {
				int index = request;
				request = -1;
				Load(index);
			}
		}

		/// <summary>OnTriggerEnter goes both ways when two colliders start to overlap.</summary>
		static void Triggers() {
			Collider[] colliders = Object.FindObjectsOfType<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					Collider a = colliders[i], b = colliders[j];
					// Overlap is a plain sphere distance test between any two active colliders;
					// Unity would also need a Rigidbody and a trigger collider, and sends
					// OnTriggerStay and OnTriggerExit, which are never sent here.
					if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius) {
						now.Add((a, b));
						if (!touching.Contains((a, b))) {
							a.SendMessage("OnTriggerEnter", b);
							b.SendMessage("OnTriggerEnter", a);
						}
					}
				}
			}
			touching = now;
		}
	}
}
