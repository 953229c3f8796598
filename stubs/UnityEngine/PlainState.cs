// Stand-in for the game engine's renderer, audio device and editor parts: plain state that the
// game's code sets and reads, nothing drawn or played. Also the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>One world unit a pixel, the camera at the centre of a 320 by 180 screen.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + p - new Vector3(160, 90, 0); }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { color = source.color; }
	}

	public class Renderer : Component
	{
		Material shared, own;
		/// <summary>The first read gives this renderer its own copy of the shared material.</summary>
		public Material material { get { return own ?? (own = shared ? new Material(shared) : new Material()); } set { shared = value; own = null; } }
		public string sortingLayerName = string.Empty;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		/// <summary>
		/// Pivot and pixelsPerUnit are dropped in this stub, while Unity uses them to place and
		/// size the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { texture = texture, rect = rect }; }
	}

	public enum TextureFormat { ARGB32 }
	public enum FilterMode { Point }

	public class Texture2D : Object
	{
		public FilterMode filterMode;
		public byte[] imageBytes;
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { }
		/// <summary>
		/// Stores the bytes undecoded and always returns true, unlike Unity, which decodes PNG or
		/// JPG data and returns false when it can't.
		/// </summary>
		public bool LoadImage(byte[] data) { imageBytes = data; return true; }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
	}

	public class AssetBundle : Object
	{
		/// <summary>
		/// Always null here; Unity returns the bundle's asset of that name.
		/// </summary>
		public T LoadAsset<T>(string name) where T : Object { return null; }
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName) { return layerName == "UI" ? 5 : -1; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1f;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		/// <summary>
		/// Starts at once, ignoring the delay Unity would wait.
		/// </summary>
		public void PlayDelayed(float delay) { Play(); }
		public void Stop() { isPlaying = false; }
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>Every line drawn, with the colour it was drawn in.</summary>
		public static List<KeyValuePair<Color, Vector3[]>> lines = new List<KeyValuePair<Color, Vector3[]>>();
		public static void DrawLine(Vector3 from, Vector3 to) { lines.Add(new KeyValuePair<Color, Vector3[]>(color, new[] { from, to })); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public TouchPhase phase;
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
	}

	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public class DefaultExecutionOrder : Attribute
	{
		public int order;
		public DefaultExecutionOrder(int order) { this.order = order; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }
	public class AudioMixer : Object
	{
		public List<AudioMixerGroup> groups = new List<AudioMixerGroup>();
		public AudioMixerGroup[] FindMatchingGroups(string subPath) { return groups.FindAll(g => g.name.Contains(subPath)).ToArray(); }
	}
}
