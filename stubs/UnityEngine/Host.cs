// Stand-in for the game engine's player loop: the one entry through which the start and the tests
// run frames, hold input and load scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		internal static int nextOrder;
		static bool loading;
		static readonly List<Component> pendingWake = new List<Component>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		/// <summary>Every live object, roots first in creation order, each followed by its descendants.</summary>
		internal static List<GameObject> Live()
		{
			var l = new List<GameObject>();
			foreach (GameObject r in roots.ToArray()) foreach (Transform t in r.transform.Descendants()) l.Add(t.gameObject);
			return l;
		}

		internal static void Wake(Component c)
		{
			if (c.awoken || !c.gameObject.live || !c.gameObject.activeInHierarchy) return;
			if (loading) { pendingWake.Add(c); return; }
			c.awoken = true;
			Call(c, "Awake");
			if (!(c is Behaviour) || ((Behaviour)c).enabled) Call(c, "OnEnable");
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] r;
			if (!methods.TryGetValue(key, out r)) {
				var l = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
					l.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[key] = r = l.ToArray();
			}
			return r;
		}

		/// <summary>The overload that takes the value, else one with no parameter, else one whose parameter is optional.</summary>
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			MethodInfo[] ms = Methods(type, name);
			return ms.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
				?? ms.FirstOrDefault(m => m.GetParameters().Length == 0)
				?? ms.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null || m.GetParameters()[0].IsOptional));
		}

		internal static bool Call(Component c, string name, object value = null, bool message = false)
		{
			MethodInfo m = FindMethod(c.GetType(), name, value);
			if (m == null || c.destroyed) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? new object[0] : new object[] { value != null || !ps[0].IsOptional ? value : ps[0].DefaultValue };
			try {
				object r = m.Invoke(c, args);
				if (r is IEnumerator && c is MonoBehaviour && !message) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		static List<Behaviour> Running()
		{
			var l = new List<Behaviour>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Behaviour && ((Behaviour)c).enabled && c.awoken) l.Add((Behaviour)c);
			return l.OrderBy(c => ExecutionOrder(c.GetType())).ThenBy(c => c.order).ToList();
		}
		static int ExecutionOrder(Type t)
		{
			var a = (DefaultExecutionOrder)Attribute.GetCustomAttribute(t, typeof(DefaultExecutionOrder), true);
			return a == null ? 0 : a.order;
		}
		static bool Alive(Behaviour c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		/// <summary>One frame: starts, trigger contacts, Update, coroutines, LateUpdate, destroys, scene load.</summary>
		public static void Frame()
		{
			Application.isPlaying = true;
			Time.Advance();
			Input.Advance();
			foreach (Behaviour c in Running())
				if (!c.started && Alive(c)) { c.started = true; Call(c, "Start"); }
			Physics.Contacts();
			foreach (Behaviour c in Running()) if (c.started && Alive(c)) Call(c, "Update");
			foreach (Coroutine co in coroutines.ToArray()) {
				if (!co.Due) continue;
				if (co.owner.destroyed) { co.Stop(); continue; }
				co.Step();
			}
			coroutines.RemoveAll(co => co.done);
			foreach (Behaviour c in Running()) if (c.started && Alive(c)) Call(c, "LateUpdate");
			foreach (var d in destroyQueue.ToArray())
				if (d.Key <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Value); }
			SceneManagement.SceneManager.LoadPending();
		}

		/// <summary>Runs frames until the condition holds or the seconds of game time have passed; tells whether it held.</summary>
		public static bool RunUntil(Func<bool> condition, float seconds)
		{
			float end = Time.time + seconds;
			while (!condition()) {
				if (Time.time >= end || Application.quit) return false;
				Frame();
			}
			return true;
		}
		public static void Run(float seconds) { RunUntil(() => false, seconds); }

		/// <summary>What is held in the next frames: Fire1..3, Pause, Skip, Dash, Hide, Up, Down, Left, Right, B, C, X, Z, 0..3.</summary>
		public static void Hold(params string[] names) { Input.next = new HashSet<string>(names); }

		/// <summary>Builds a scene at once, waking its objects once the whole scene exists.</summary>
		public static void Build(Action builder)
		{
			loading = true;
			try { builder(); } finally { loading = false; }
			foreach (Component c in pendingWake.ToArray()) Wake(c);
			pendingWake.Clear();
		}

		/// <summary>Destroys every object, kept ones too, and forgets what was queued.</summary>
		public static void Reset()
		{
			foreach (GameObject r in roots.ToArray()) DestroyNow(r);
			destroyQueue.Clear();
			coroutines.Clear();
			Input.next.Clear();
			Application.quit = false;
		}

		internal static void DestroyRoots()
		{
			foreach (GameObject r in roots.ToArray()) if (!r.keep) DestroyNow(r);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject) {
				GameObject go = (GameObject)o;
				if (go.transform.parent) go.transform.SetParentRaw(null);
				roots.Remove(go);
				foreach (Transform t in go.transform.Descendants()) {
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) Kill(c);
				}
			} else if (o is Transform) {
				DestroyNow(((Transform)o).gameObject);
			} else if (o is Component) {
				((Component)o).gameObject.components.Remove((Component)o);
				Kill((Component)o);
			}
		}
		static void Kill(Component c)
		{
			if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
			if (c.awoken && !c.destroyed && c is Behaviour && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
			c.destroyed = true;
		}
	}
}
