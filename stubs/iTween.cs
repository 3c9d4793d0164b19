// Stand-in for the iTween plug-in: MoveTo along a path at constant speed, and the named paths of
// iTweenPath.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	private Vector3[] path;
	private float time, elapsed;
	private string oncomplete;

	public static void Init(GameObject target)
	{
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>Moves the object along the path over time, then sends oncomplete to it.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.path = (Vector3[])args["path"];
		tween.time = System.Convert.ToSingle(args["time"]);
		tween.oncomplete = (string)args["oncomplete"];
		target.transform.position = tween.path[0];
	}

	/// <summary>
	/// Moves in straight lines between nodes at constant speed. iTween itself curves a path through
	/// its nodes and eases with easeOutExpo by default.
	/// </summary>
	void Update()
	{
		elapsed += Time.deltaTime;
		float length = 0f;
		for (int i = 1; i < path.Length; i++) {
			length += (path[i] - path[i - 1]).magnitude;
		}
		float left = time > 0f ? System.Math.Min(elapsed / time, 1f) * length : length;
		int node = 1;
		while (node < path.Length - 1 && left > (path[node] - path[node - 1]).magnitude) {
			left -= (path[node] - path[node - 1]).magnitude;
			node++;
		}
		Vector3 segment = path.Length > 1 ? path[node] - path[node - 1] : Vector3.zero;
		transform.position = path.Length > 1 ? path[node - 1] + segment.normalized * System.Math.Min(left, segment.magnitude) : path[0];
		if (elapsed >= time) {
			Destroy(this);
			if (oncomplete != null) {
				gameObject.SendMessage(oncomplete, null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

public class iTweenPath : MonoBehaviour
{
	private static readonly List<iTweenPath> paths = new List<iTweenPath>();
	public string pathName = string.Empty;
	public List<Vector3> nodes = new List<Vector3>();

	void Awake()
	{
		paths.RemoveAll(p => !p);
		paths.Add(this);
	}

	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path = paths.Find(p => p && p.pathName == requestedName);
		return path != null ? path.nodes.ToArray() : null;
	}
}
