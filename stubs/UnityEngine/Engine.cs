// Stand-in for the Unity engine's player loop, scene loading and physics messages: the host (example/)
// registers the scenes, runs the frames and delivers the contacts through this class.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float step = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		/// <summary>The objects of the loaded scene and the kept ones, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		internal static List<Call> invokes = new List<Call>(), routines = new List<Call>();
		internal static int frame;
		internal static string activeScene = "", pendingScene;
		static bool building;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public System.Collections.IEnumerator routine;
			public float at, repeat;
			public int frame;
		}

		/// <summary>Takes the object and its children out of every scene: their components never run.</summary>
		public static GameObject Prefab(GameObject root)
		{
			root.prefab = true;
			objects.Remove(root);
			foreach (Transform child in root.transform)
				Prefab(child.gameObject);
			return root;
		}

		/// <summary>Runs frames for that much game time at a time scale of 1; while time is stopped, as many frames.</summary>
		public static void Run(float seconds)
		{
			for (int frames = (int)Math.Round(seconds / step); frames > 0; frames--)
				Frame();
		}

		public static void Frame()
		{
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			frame++;
			foreach (MonoBehaviour m in Running())
				if (!m.started)
				{
					m.started = true;
					Send(m, "Start");
				}
			foreach (MonoBehaviour m in Running())
				if (m.started)
					Send(m, "Update");
			foreach (Call call in invokes.ToArray())
			{
				if (call.owner.gameObject.destroyed)
					invokes.Remove(call);
				else if (call.at <= Time.time && call.frame < frame)
				{
					if (call.repeat > 0)
						call.at += call.repeat;
					else
						invokes.Remove(call);
					Send(call.owner, call.method);
				}
			}
			foreach (Call call in routines.ToArray())
			{
				if (!call.owner.gameObject.activeInHierarchy || call.owner.gameObject.destroyed)
					routines.Remove(call);
				else if (call.at <= Time.time && call.frame < frame && !Advance(call))
					routines.Remove(call);
			}
			foreach (MonoBehaviour m in Running())
				if (m.started)
					Send(m, "LateUpdate");
			Input.keysDown.Clear();
			Input.touches = new Touch[0];
			if (pendingScene != null)
				Load();
		}

		static List<MonoBehaviour> Running()
		{
			var running = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is MonoBehaviour m && m.enabled)
							running.Add(m);
			return running;
		}

		internal static bool Advance(Call call)
		{
			try
			{
				if (!call.routine.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Report(e);
				return false;
			}
			call.frame = frame;
			// Only WaitForSeconds delays a coroutine here; any other yielded value, such as a
			// nested coroutine or WaitForEndOfFrame, resumes it on the next frame, whereas Unity
			// waits on those.
			call.at = Time.time + (call.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}

		/// <summary>Destroys the last scene's objects but the kept ones, builds the new scene whole, then runs Awake.</summary>
		static void Load()
		{
			string name = pendingScene;
			pendingScene = null;
			if (!SceneManagement.SceneManager.builders.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject g in objects.ToArray())
				if (!g.transform.root.gameObject.kept)
					Destroy(g);
			activeScene = name;
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null)
					Awaken(g);
		}

		internal static void Awaken(GameObject g)
		{
			if (building || g.prefab || !g.activeInHierarchy)
				return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.awoken)
				{
					c.awoken = true;
					Send(c, "Awake");
				}
			foreach (Transform child in g.transform)
				Awaken(child.gameObject);
		}

		internal static void Destroy(GameObject g)
		{
			if (g.transform.parent != null)
				g.transform.parent.children.Remove(g.transform);
			Forget(g);
		}

		static void Forget(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Transform child in g.transform)
				Forget(child.gameObject);
		}

		/// <summary>The physics engine's part: OnTriggerEnter, OnTriggerStay, OnTriggerExit or OnCollisionEnter sent to both objects, each with the other's collider.</summary>
		public static void Contact(string message, GameObject a, GameObject b)
		{
			foreach (var pair in new[] { new[] { a, b }, new[] { b, a } })
			{
				GameObject self = pair[0], other = pair[1];
				// The Collision carries one contact, at the other object's position, unlike Unity,
				// which reports the real contact points; trigger messages get the other object's
				// Collider, or null if it has none.
				object with = message == "OnCollisionEnter"
					? new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = other.transform.position } } }
					: (object)other.GetComponent<Collider>();
				if (self.activeInHierarchy)
					foreach (Component c in self.components.ToArray())
						if (c is MonoBehaviour)
							Send(c, message, with);
			}
		}

		/// <summary>Calls the method of that name, private ones too; what it throws is printed, as the engine's console does.</summary>
		internal static void Send(Component target, string method, params object[] args)
		{
			string key = target.GetType().FullName + "." + method + "/" + args.Length;
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = target.GetType(); found == null && t != typeof(Component); t = t.BaseType)
					found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == method && m.GetParameters().Length == args.Length);
				methods[key] = found;
			}
			if (found == null)
				return;
			try
			{
				object result = found.Invoke(target, args);
				if (result is System.Collections.IEnumerator routine)
					((MonoBehaviour)target).StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		public static void Report(Exception e)
		{
			string[] trace = (e.StackTrace ?? "").Split('\n');
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + trace[0].Trim());
		}

		internal static GameObject Copy(GameObject original, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.activeSelf = original.activeSelf;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components)
				if (!(c is Transform))
				{
					Component clone = c.Clone();
					clone.awoken = clone.started = false;
					copy.Attach(clone);
					map[c] = clone;
				}
			foreach (Transform child in original.transform)
				Copy(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		/// <summary>Gives the copy its own arrays and serializable classes, with references into the original pointing into the copy.</summary>
		internal static void Remap(object target, Type upTo, Dictionary<object, object> map)
		{
			for (Type t = target.GetType(); t != upTo && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(target, Remapped(f.GetValue(target), map));
		}

		static object Remapped(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			if (map.TryGetValue(value, out object mapped))
				return mapped;
			if (value is Object || value is Delegate || !value.GetType().IsSerializable)
				return value;
			if (value is Array array)
			{
				var arrayCopy = (Array)array.Clone();
				map[value] = arrayCopy;
				if (array.Rank == 1)
					for (int i = 0; i < array.Length; i++)
						arrayCopy.SetValue(Remapped(array.GetValue(i), map), i);
				return arrayCopy;
			}
			object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			map[value] = copy;
			Remap(copy, typeof(object), map);
			return copy;
		}
	}
}
