// Stand-in for the Unity engine: time, saved settings, application, input, GUI and the components
// the scripts use. Nothing is rendered or heard, and no physics runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, string.Empty); }

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName = string.Empty;

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool showCursor = true;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
	}

	public enum TextAnchor { UpperLeft, UpperCenter }

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string name)
		{
			GUIStyle style;
			if (!styles.TryGetValue(name, out style)) styles[name] = style = new GUIStyle();
			return style;
		}
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		static string shown;
		static bool drawn;

		/// <summary>Prints the text when it differs from the label drawn in the frame before.</summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			if (text != shown) Console.WriteLine(text);
			shown = text;
			drawn = true;
		}

		internal static void EndFrame()
		{
			if (!drawn) shown = null;
			drawn = false;
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
		public float[] layerCullDistances = new float[32];
	}

	public class Projector : Behaviour
	{
		public float farClipPlane = 100f;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogStartDistance, fogEndDistance, fogDensity;
	}

	public enum ForceMode { Force, Impulse }

	public enum RigidbodyConstraints { None, FreezeRotation = 112 }

	/// <summary>Holds its velocity and moves nothing.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			// Velocity changes at once, using a fixed 0.02 step for ForceMode.Force. Unity applies
			// the force at the next physics step using fixedDeltaTime, and here nothing ever moves
			// the transform.
			velocity += mode == ForceMode.Impulse ? force / mass : force * 0.02f / mass;
		}

		/// <summary>Pushes the body away from the position; a radius of 0 reaches any distance.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			if (explosionRadius > 0 && away.magnitude > explosionRadius) return;
			// The full force applies at any distance inside the radius, whereas Unity's explosion
			// force falls off with distance from the centre.
			AddForce(away.normalized * explosionForce, ForceMode.Force);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
	}

	/// <summary>A contact that the host reports.</summary>
	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float pitch = 1f;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AnimationClip : Object
	{
		public AnimationClip(string name) { this.name = name; }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public AnimationClip clip;
		public bool isPlaying;

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
		public AnimationClip GetClip(string name) { AnimationClip c; return clips.TryGetValue(name, out c) ? c : null; }
		public void Play() { isPlaying = clip != null; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		Material own;
		public bool enabled = true;
		/// <summary>This renderer's own copy.</summary>
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored, so this texture has no size or pixels, unlike Unity's.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public struct LayerMask
	{
		public int value;
	}

	public struct RaycastHit
	{
	}
}
