/*
 * Drives the game from standard input. Main points Host at Scenes.Build, loads the menu, and then
 * hands each line to Run until input ends. Run treats the first word as the command and the rest
 * as its arguments. It turns names into objects with Find and text into typed values with Convert.
 * Frames run only through Host.Frame, each covering FrameTime seconds: once after a load, once
 * after a key press, and repeatedly during wait. An exception from any command is printed, and the
 * loop goes on to the next line.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part: builds the scenes, runs frames and passes on key presses, button presses and
/// contacts, one command a line.
/// </summary>
public static class Example
{
	/// <summary>
	/// Seconds given to every Host.Frame call. Wait divides by it, so "wait 1" runs 50 frames.
	/// </summary>
	const float FrameTime = 0.02f;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>Loads the menu.</summary>
	public static void Start()
	{
		// Must be set before the first Load, since every scene name, the menu's included, is
		// handed to this builder.
		Host.sceneBuilder = Scenes.Build;
		Load("menu");
	}

	static void Load(string scene)
	{
		Host.LoadLevel(scene);
		Host.Frame(FrameTime);
	}

	public static void Run(string line)
	{
		// A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps.
		// So "  key   escape " gives two words, and a blank line gives none and is skipped.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		try {
			switch (words[0]) {
			case "load": Load(words[1]); break;
			case "pref": Pref(words[1], words[2]); break;
			case "wait": Wait(Number(words[1])); break;
			// Every word after the method name is one argument, and their count picks the method.
			// For example, "call Shop M 1 2" looks for an M with two parameters on Shop's scripts.
			case "call": CallMethod(Find(words[1]), words[2], words.Skip(3).ToArray()); break;
			case "touch": Touch(Find(words[1]), Find(words[2]), true); break;
			case "untouch": Touch(Find(words[1]), Find(words[2]), false); break;
			// The vector must be written without spaces, as in "move Car 1,0,2", because a space
			// would split it into more words.
			case "move": Find(words[1]).transform.position = (Vector3)Convert(words[2], typeof(Vector3)); break;
			case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Host.Frame(FrameTime); break;
			case "show": Show(Find(words[1])); break;
			case "platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), words[1], true); break;
			default: Console.WriteLine("unknown command " + words[0]); break;
			}
		} catch (Exception e) {
			// Methods run through reflection throw TargetInvocationException. Unwrapping it prints
			// the script's own message instead. A missing argument also lands here, as an index
			// error.
			Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
		}
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Pref(string key, string value)
	{
		int whole;
		// Each value is stored under the first type that fits. "3" is stored as an int, "3.5" and
		// "3.0" as floats, and "3e2" or "abc" as strings. Because the stub's PlayerPrefs returns
		// the default for a key of another type, "3.0" reads back as 0 through GetInt.
		if (int.TryParse(value, out whole)) PlayerPrefs.SetInt(key, whole);
		else if (value.Contains('.') && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float real)) PlayerPrefs.SetFloat(key, real);
		else PlayerPrefs.SetString(key, value);
	}

	static void Wait(float seconds)
	{
		// Rounds to the nearest count of whole frames: 0.1 gives 5 frames and 1 gives 50. Less
		// than half a frame, such as 0.005, runs none, and so does a negative time.
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Host.Frame(FrameTime);
	}

	/// <summary>The active object of that name first, else an inactive one.</summary>
	static GameObject Find(string name)
	{
		// Inactive objects are found only through the fallback. When several objects share a name,
		// the first match wins.
		GameObject found = GameObject.Find(name) ?? Host.sceneObjects.FirstOrDefault(g => g.name == name);
		if (found == null) throw new ArgumentException("no object " + name);
		return found;
	}

	static void CallMethod(GameObject target, string name, string[] args)
	{
		// Components are tried in order, private methods included. The first script that has a
		// method with this name and argument count is used, even if converting its arguments then
		// fails; among overloads with the same count, whichever GetMethods lists first is taken.
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>()) {
			MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
			if (method == null) continue;
			object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
			object result = method.Invoke(script, values);
			// An IEnumerator result is started as a coroutine instead of being printed. A void
			// method prints nothing.
			if (result is IEnumerator) script.StartCoroutine((IEnumerator)result);
			else if (method.ReturnType != typeof(void)) Console.WriteLine(result);
			return;
		}
		throw new MissingMethodException(target.name + " has no " + name + " with " + args.Length + " arguments");
	}

	static object Convert(string text, Type type)
	{
		// The three comma-separated types need enough numbers. "1,2" for a Vector3 throws an index
		// error, while extra numbers are ignored, so "1,2,3" for a Vector2 gives (1,2).
		float[] v = type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(MovingJoystick)
			? text.Split(',').Select(Number).ToArray() : null;
		if (type == typeof(Vector2)) return new Vector2(v[0], v[1]);
		if (type == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
		if (type == typeof(MovingJoystick)) return new MovingJoystick { joystickValue = new Vector2(v[0], v[1]) };
		if (type.IsEnum) return Enum.Parse(type, text, true);
		if (type == typeof(string)) return text;
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>A trigger contact when either collider is a trigger, else a collision; both objects hear of it.</summary>
	static void Touch(GameObject a, GameObject b, bool enter)
	{
		Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
		// If either collider is a trigger, both objects get trigger messages. An object without a
		// collider passes null to the other.
		if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger)) {
			string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
			a.SendMessage(message, cb, SendMessageOptions.DontRequireReceiver);
			b.SendMessage(message, ca, SendMessageOptions.DontRequireReceiver);
		} else if (enter) {
			a.SendMessage("OnCollisionEnter", new Collision(b), SendMessageOptions.DontRequireReceiver);
			b.SendMessage("OnCollisionEnter", new Collision(a), SendMessageOptions.DontRequireReceiver);
		}
	}

	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + " active " + go.activeSelf + " position " + go.transform.position + " rotation " + go.transform.eulerAngles);
		foreach (Component c in go.GetComponents<Component>()) {
			string line = "  " + c.GetType().Name;
			if (c is Behaviour) line += " enabled " + ((Behaviour)c).enabled;
			if (c is Collider) line += " enabled " + ((Collider)c).enabled;
			if (c is Renderer) line += " enabled " + ((Renderer)c).enabled;
			if (c is UILabel) line += " text \"" + ((UILabel)c).text + "\"";
			if (c is Rigidbody) line += " velocity " + ((Rigidbody)c).velocity + " isKinematic " + ((Rigidbody)c).isKinematic;
			if (c is Animation) line += " clip " + (((Animation)c).clip ? ((Animation)c).clip.name : "none");
			if (c is Camera) line += " farClipPlane " + ((Camera)c).farClipPlane;
			if (c is Projector) line += " farClipPlane " + ((Projector)c).farClipPlane;
			// Reading material through the stub's Renderer creates that renderer's own Material
			// the first time, so show can add one.
			if (c is Renderer) line += " color " + ((Renderer)c).material.color;
			if (c is AudioSource) line += " mute " + ((AudioSource)c).mute + " isPlaying " + ((AudioSource)c).isPlaying;
			if (!(c is Transform)) Console.WriteLine(line);
		}
	}
}
