// Stand-in for the Unity engine: the frame loop and scene loading, driven by the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's part that the host program drives: it runs frames, loads scenes through
	/// sceneBuilder and presses keys. Bodies move by their velocity, with no gravity, drag or
	/// collision; the host reports contacts.
	/// </summary>
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static int frame;
		internal static string pendingLevel;

		/// <summary>Builds the named scene's objects; set by the host.</summary>
		public static Action<string> sceneBuilder;

		/// <summary>Every object of the scene, active or not.</summary>
		public static GameObject[] sceneObjects { get { return objects.Where(g => g).ToArray(); } }

		/// <summary>Ends the scene and builds the named one, as LoadLevel does at the end of a frame.</summary>
		public static void LoadLevel(string scene)
		{
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) go.DestroyNow();
			objects.Clear();
			pendingDestroys.Clear();
			invokes.Clear();
			coroutines.Clear();
			Application.loadedLevelName = scene;
			sceneBuilder(scene);
		}

		/// <summary>The key reads as pressed in the next frame.</summary>
		public static void PressKey(KeyCode key) { pressed.Add(key); }

		/// <summary>Runs one frame that lasts the given seconds of unscaled time.</summary>
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			keysDown = pressed;
			pressed = new HashSet<KeyCode>();
			List<MonoBehaviour> behaviours = Live();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && Runs(b)) {
					b.started = true;
					Call(b, "Start", null);
				}
			Each(behaviours, "FixedUpdate");
			foreach (GameObject go in objects.ToArray())
				foreach (Rigidbody body in go.components.OfType<Rigidbody>())
					if (!body.isKinematic && go.activeInHierarchy) body.transform.position += body.velocity * Time.deltaTime;
			Each(behaviours, "Update");
			foreach (Invocation i in invokes.ToArray())
				if (i.due <= Time.time && invokes.Contains(i) && Runs(i.target)) {
					if (i.repeat < 0) invokes.Remove(i);
					else i.due += i.repeat;
					Call(i.target, i.method, null);
				}
			foreach (Coroutine c in coroutines.ToArray())
				if (c.resumeFrame < frame && c.resumeAt <= Time.time && Runs(c.owner)) Step(c);
			Each(behaviours, "LateUpdate");
			Each(behaviours, "OnGUI");
			GUI.EndFrame();
			foreach (Object o in pendingDestroys.ToArray())
				if (o) o.DestroyNow();
			pendingDestroys.Clear();
			invokes.RemoveAll(i => !i.target);
			coroutines.RemoveAll(c => !c.owner);
			if (pendingLevel != null) LoadLevel(pendingLevel);
		}

		static List<MonoBehaviour> Live()
		{
			return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Runs(MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Each(List<MonoBehaviour> behaviours, string method)
		{
			foreach (MonoBehaviour b in behaviours)
				if (b.started && Runs(b)) Call(b, method, null);
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour && c.gameObject.activeInHierarchy) Call((MonoBehaviour)c, "Awake", null);
		}

		/// <summary>
		/// Calls the named method, public or not, as SendMessage does: without the argument when it
		/// takes none, and as a coroutine when it returns IEnumerator. False when there is none.
		/// </summary>
		internal static bool Call(MonoBehaviour target, string name, object arg)
		{
			MethodInfo[] found;
			if (!methods.TryGetValue((target.GetType(), name), out found)) {
				List<MethodInfo> all = new List<MethodInfo>();
				for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					all.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				found = all.Where(m => m.Name == name && m.GetParameters().Length <= 1)
					.OrderByDescending(m => m.GetParameters().Length).ToArray();
				methods[(target.GetType(), name)] = found;
			}
			MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == 0
				|| (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
			if (method == null) return false;
			object result;
			try {
				result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				// As in Unity, a script's exception is logged and the frame goes on.
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				return true;
			}
			if (result is IEnumerator) target.StartCoroutine((IEnumerator)result);
			return true;
		}

		internal static void Step(Coroutine c)
		{
			if (!c.routine.MoveNext()) {
				coroutines.Remove(c);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
			c.resumeFrame = frame;
		}
	}
}
