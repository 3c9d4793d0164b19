/*
 * Moves this object to given positions, either directly or as the mean of up to maxPositions
 * recent samples, which smooths jittery input.
 */
using UnityEngine;
using System.Collections.Generic;

public class correctPosition : MonoBehaviour {
	
	public int maxPositions = 10;
	
	private Transform transform_;
	
	private List<Vector3> positions;

	void Start () {
		transform_ = transform;
		
		positions = new List<Vector3>();
	}

	public void updatePosition(Vector3 pos) {
		transform_.position = pos;
	}
	
	/// <summary>
	/// Start must run first, since it creates the sample list.
	/// </summary>
	public void updatePositionAverage(Vector3 pos) {
		// Removal happens before the add, so at most maxPositions samples are averaged.
		if (positions.Count >= maxPositions) {
			positions.RemoveAt(0);
		}
		
		positions.Add(pos);
		pos = Vector3.zero;
		for (int i = 0; i < positions.Count; i++) {
			pos += positions[i];
		}
		// Example: samples at x = 0, 2 and 4 put the object at x = 2.
		pos /= positions.Count;

		transform_.position = pos;
	}
}
