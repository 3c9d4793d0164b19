/*
 * Holds an ordered list of waypoints and answers which is nearest and which comes next, either
 * wrapping at the ends when loop is set or bouncing back and forth.
 */
using UnityEngine;
using System.Collections.Generic;

public class FakeTweenPath : MonoBehaviour {
	public List<Transform> tweenPoints;
	public bool moveDown;
	public bool loop;
	private bool directionDown;
	// Use this for initialization
	void Start () {
		directionDown = moveDown;
	}
	
	public int getNearestPoint(Vector3 fromPoint){
		float smallest_distance = 1000000000.0f;
		float distance;
		int closestPointIndex = -1;
		for(int i=0;i<tweenPoints.Count;i++){
			distance = (tweenPoints [i].position - fromPoint).sqrMagnitude;
			if(distance < smallest_distance){
				smallest_distance = distance;
				closestPointIndex = i;
			}
		}
		return closestPointIndex;
	}
	public Vector3 getPoint(int pt){
		return tweenPoints [pt].position;
	}
	public int getNextPoint(int pt){
		if (directionDown) {
			pt-=1;
		} else {
			pt+=1;
		}
		if(pt>=tweenPoints.Count){
			if(loop){
				pt = 0;
			}else{
				// Bouncing at the end: with 5 points, stepping from 4 gives 5, so 5-2=3 is
				// returned and the direction turns down.
				pt-=2;
				directionDown = true;
			}
		}else if(pt<0){
			if(loop){
				pt = tweenPoints.Count-1;
			}else{
				pt = 1;
				directionDown = false;
			}
		}
		return pt;
	}
}
