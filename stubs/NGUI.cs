// Stand-in for the NGUI plug-in: the labels, sprites, panels, tweens and helpers that the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UITexture : MonoBehaviour
{
	public Color color = Color.white;
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

/// <summary>Each frame sets the value between from and to by elapsed / duration.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	private float elapsed;
	private bool playing, forward = true;

	public void Reset()
	{
		elapsed = 0f;
	}

	public void Play()
	{
		Play(true);
	}

	public void Play(bool forward)
	{
		this.forward = forward;
		playing = true;
		enabled = true;
	}

	void Update()
	{
		if (!playing) {
			return;
		}
		elapsed += Time.deltaTime;
		float factor = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
		Sample(forward ? factor : 1f - factor);
		if (factor >= 1f) {
			playing = false;
		}
	}

	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	/// <summary>The alpha of the label or panel on this object.</summary>
	public float alpha
	{
		get {
			UILabel label = GetComponent<UILabel>();
			return label != null ? label.alpha : GetComponent<UIPanel>().alpha;
		}
		set {
			UILabel label = GetComponent<UILabel>();
			if (label != null) {
				label.alpha = value;
			} else {
				GetComponent<UIPanel>().alpha = value;
			}
		}
	}

	protected override void Sample(float factor)
	{
		alpha = from + (to - from) * factor;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}
}

public static class NGUITools
{
	public static float soundVolume = 1f;

	public static void PlaySound(AudioClip clip)
	{
		PlaySound(clip, 1f, 1f);
	}

	public static void PlaySound(AudioClip clip, float volume)
	{
		PlaySound(clip, volume, 1f);
	}

	/// <summary>Prints the clip's name instead of playing it.</summary>
	public static void PlaySound(AudioClip clip, float volume, float pitch)
	{
		// Volume and pitch are ignored and nothing plays, whereas NGUI plays the clip through an
		// AudioSource at that volume, scaled by soundVolume, and at that pitch.
		if (clip != null && soundVolume > 0f) {
			Console.WriteLine("sound " + clip.name);
		}
	}

	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}

/// <summary>Reads the language file that ships with the game: key = value lines.</summary>
public class Localization
{
	private static Localization loaded;
	private readonly Dictionary<string, string> values = new Dictionary<string, string>();

	public static Localization instance
	{
		get {
			if (loaded == null) {
				loaded = new Localization();
				foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "English.txt"))) {
					int split = line.IndexOf('=');
					if (split > 0) {
						loaded.values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
					}
				}
			}
			return loaded;
		}
	}

	public string Get(string key)
	{
		string value;
		return values.TryGetValue(key, out value) ? value : key;
	}
}
