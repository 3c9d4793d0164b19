/*
 * Applies a graphics quality preset read from the QUALITY preference: it sets the fog parameters,
 * a default far clip plane and per-layer culling distances on each listed camera. A missing key,
 * or any value other than NEW_HIGH or NEW_MEDIUM, selects the low preset.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraCullingMask : MonoBehaviour {
	
	public List<Camera> cameras;
	
	public Projector shadowProjector;
	
	public float low1 = 25, low2 = 33, low3 = 70, lowPlane = 40, lowStart = 25, lowEnd = 45;
	public float lowDensity = 0.02f;
	public bool lowFog = true;
	
	public float med1 = 40, med2 = 67, med3 = 125, medplane = 85, medStart = 45, medEnd = 84;
	public float medDensity = 0.01f;
	public bool medFog = true;
	
	public float high1 = 75, high2 = 100, high3 = 215, highPlane = 150, highStart = 75, highEnd = 149;
	public float highDensity = 0.01f;
	public bool highFog = true;
	
	
	void Start () {

		string cQuality = "NEW_LOW";
		
		if (PlayerPrefs.HasKey("QUALITY")) { 
			cQuality = PlayerPrefs.GetString("QUALITY");
		}

		float farPlane = 40;
		// One entry per Unity layer. Entries left at 0 fall back to the camera's farClipPlane, so
		// only layers 10, 15, 16, 17 and 20 get their own distances.
		float[] farPlanes = new float[32];
		
		if(cQuality == "NEW_HIGH") {
			farPlanes[15] = high1;
			farPlanes[16] = farPlanes[10] = farPlanes[20] = high2;
			farPlanes[17] = high3;
			RenderSettings.fog = highFog;
			RenderSettings.fogStartDistance = highStart;
			RenderSettings.fogEndDistance = highEnd;
			RenderSettings.fogDensity = highDensity;
			farPlane = highPlane;
		} else if (cQuality == "NEW_MEDIUM") {
			farPlanes[15] = med1;
			farPlanes[16] = farPlanes[10] = farPlanes[20] = med2;
			farPlanes[17] = med3;
			RenderSettings.fog = medFog;
			RenderSettings.fogStartDistance = medStart;
			RenderSettings.fogEndDistance = medEnd;
			RenderSettings.fogDensity = medDensity;
			farPlane = medplane;
		} else {
			farPlanes[15] = low1;
			farPlanes[16] = farPlanes[10] = farPlanes[20] = low2;
			farPlanes[17] = low3;
			RenderSettings.fog = lowFog;
			RenderSettings.fogStartDistance = lowStart;
			RenderSettings.fogEndDistance = lowEnd;
			RenderSettings.fogDensity = lowDensity;
			farPlane = lowPlane;
		}
		
		// The fog settings above still take effect when no camera list is assigned.
		if(cameras == null)
		 return;
		
		foreach(Camera c in cameras)
		{
			c.layerCullDistances = farPlanes;
			c.farClipPlane = farPlane;
		}
	}
}
