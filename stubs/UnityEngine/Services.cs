// Stand-in for the game engine's services: Time, Input, Resources, Application, SceneManager,
// Debug and Physics. Input comes from the host; resources are files beside the build.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		const float step = 1f / 60f;
		public static float timeScale = 1f;
		/// <summary>
		/// A fixed sixtieth of a second times timeScale, not Unity's measured frame time; Advance
		/// adds it to time each frame.
		/// </summary>
		public static float deltaTime { get { return step * timeScale; } }
		public static float maximumDeltaTime { get { return 1f / 3f; } }
		public static int frameCount { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		internal static void Advance() { frameCount++; time += deltaTime; realtimeSinceStartup += step; }
	}

	public enum KeyCode { B, C, X, Z, Alpha0, Alpha1, Alpha2, Alpha3 }

	public static class Input
	{
		internal static HashSet<string> next = new HashSet<string>();
		static HashSet<string> now = new HashSet<string>(), before = new HashSet<string>();
		public static Vector3 mousePosition;
		internal static void Advance() { before = now; now = new HashSet<string>(next); }

		/// <summary>
		/// Alpha1 becomes "1", so GetKey reads the same held names as GetButton, whereas Unity
		/// keeps keys and buttons apart.
		/// </summary>
		static string Name(KeyCode k) { return k.ToString().Replace("Alpha", string.Empty); }
		public static float GetAxisRaw(string axis)
		{
			string plus = axis == "Horizontal" ? "Right" : "Up", minus = axis == "Horizontal" ? "Left" : "Down";
			return (now.Contains(plus) ? 1f : 0f) - (now.Contains(minus) ? 1f : 0f);
		}
		public static bool GetButton(string n) { return now.Contains(n); }
		public static bool GetButtonUp(string n) { return before.Contains(n) && !now.Contains(n); }
		public static bool GetKey(KeyCode k) { return GetButton(Name(k)); }
		public static bool GetKeyUp(KeyCode k) { return GetButtonUp(Name(k)); }
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>The game's resources: the folder Resources beside the build.</summary>
		public static string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object
		{
			if (Path.GetFileName(path) == string.Empty) return null;
			string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? string.Empty);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
			if (file == null) return null;
			byte[] b = File.ReadAllBytes(file);
			if (typeof(T) == typeof(TextAsset)) return (T)(object)new TextAsset { bytes = b, name = Path.GetFileName(path) };
			if (typeof(T) == typeof(AudioClip)) {
				// A WAV file's length: its data bytes over the byte rate in the header.
				float len = b.Length > 44 && Encoding.ASCII.GetString(b, 0, 4) == "RIFF" ? (b.Length - 44) / (float)BitConverter.ToInt32(b, 28) : 0f;
				return (T)(object)new AudioClip { name = Path.GetFileName(path), length = len };
			}
			// Other types, such as textures, sprites or prefabs that Unity would load, give null
			// here.
			return null;
		}
		public static void UnloadUnusedAssets() { }
	}

	public static class Application
	{
		public static string dataPath = ".";
		public static bool isPlaying;
		internal static bool quit;
		public static bool isQuitting { get { return quit; } }
		public static void Quit() { quit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// An axis-aligned box from position, center and size only; unlike Unity's BoxCollider,
		/// rotation and scale are ignored.
		/// </summary>
		internal Vector3 Min { get { return transform.position + center - size / 2; } }
		internal Vector3 Max { get { return transform.position + center + size / 2; } }
		internal bool Overlaps(Collider o)
		{
			Vector3 a = Min, b = Max, c = o.Min, d = o.Max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static List<Collider> Colliders()
		{
			return Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
		}

		/// <summary>Enter, stay and exit to both objects of every overlapping pair of which one is a trigger.</summary>
		internal static void Contacts()
		{
			// Unlike Unity, no Rigidbody is needed for trigger messages here.
			List<Collider> cs = Colliders();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
					if ((cs[i].isTrigger || cs[j].isTrigger) && cs[i].gameObject != cs[j].gameObject && cs[i].Overlaps(cs[j]))
						now.Add(Tuple.Create(cs[i], cs[j]));
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Send(p, "OnTriggerExit");
			foreach (var p in now) Send(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			touching = now;
		}
		static void Send(Tuple<Collider, Collider> p, string m)
		{
			if (p.Item1 && p.Item2) {
				p.Item1.gameObject.SendMessage(m, p.Item2, SendMessageOptions.DontRequireReceiver);
				p.Item2.gameObject.SendMessage(m, p.Item1, SendMessageOptions.DontRequireReceiver);
			}
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = -1)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				// A box that holds the origin is hit at distance 0, while Unity's Raycast doesn't
				// report colliders the ray starts inside.
				float t0 = 0, t1 = maxDistance;
				Vector3 min = c.Min, max = c.Max;
				float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3 && t0 <= t1; i++) {
					if (Math.Abs(v[i]) < 1e-9) { if (o[i] < lo[i] || o[i] > hi[i]) t0 = float.MaxValue; continue; }
					float a = (lo[i] - o[i]) / v[i], b = (hi[i] - o[i]) / v[i];
					t0 = Math.Max(t0, Math.Min(a, b));
					t1 = Math.Min(t1, Math.Max(a, b));
				}
				if (t0 <= t1 && t0 < hit.distance) hit = new RaycastHit { collider = c, distance = t0 };
			}
			return hit.collider != null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pending;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>The host names each scene's builder.</summary>
		public static void Register(string name, Action builder) { scenes[name] = builder; }
		public static void LoadScene(string name) { pending = name; }

		internal static void LoadPending()
		{
			if (pending == null) return;
			string n = pending;
			pending = null;
			Load(n);
		}
		/// <summary>Destroys what DontDestroyOnLoad does not keep, builds the scene, then raises sceneLoaded.</summary>
		public static void Load(string name)
		{
			Action builder;
			if (!scenes.TryGetValue(name, out builder)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
			Host.DestroyRoots();
			Host.Build(builder);
			if (sceneLoaded != null) sceneLoaded(new Scene { name = name }, LoadSceneMode.Single);
		}
	}
}
