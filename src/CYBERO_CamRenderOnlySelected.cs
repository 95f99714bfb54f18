/*
 * Renders only the objects tagged renderedObjectsTag, drawn with replacementMat, from this camera.
 * Before each render it turns off the two named spotlights and disables every renderer of objects
 * tagged unrenderedObjectsTag and their children. Afterwards it puts everything back. Awake
 * gathers both renderer lists once and saves each selected renderer's original material by index.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using System;
using System.Collections.Generic;



public class CYBERO_CamRenderOnlySelected : MonoBehaviour {

	private Camera thisCamera;

	private string renderedObjectsTag = "CYBERO_aogeometry_true";
	private string unrenderedObjectsTag = "CYBERO_aogeometry_false";

	private GameObject[] renderedObjects;
	private GameObject[] unrenderedObjects;

	public Material replacementMat;

	Light spotlight01;
	Light spotlight02;
	bool spotlight01_enabledBefore;
	bool spotlight02_enabledBefore;

	private List<Renderer> renderedObjects_renderer = new List<Renderer>();
	private List<Material> renderedObjectsMats_original = new List<Material>();

	private List<Renderer> unrenderedObjects_renderer = new List<Renderer>();
	/// <summary>
	/// Refilled on every render, so a renderer toggled elsewhere between frames gets back its
	/// current state, not the state it had at Awake.
	/// </summary>
	private List<bool> unrenderedObjects_enabledBefore = new List<bool>();

	void Awake ()
	{
		renderedObjects = GameObject.FindGameObjectsWithTag (renderedObjectsTag);
		unrenderedObjects = GameObject.FindGameObjectsWithTag (unrenderedObjectsTag);

		spotlight01 = GameObject.Find("Spotlight(Kalt)").GetComponent<Light>();
		spotlight02 = GameObject.Find("Spotlight(Warm)").GetComponent<Light>();

		//check for "main" geometry objects that perhaps includes just parents
		for (int i = 0; i < renderedObjects.Length; i++) {
			if (renderedObjects [i].GetComponent<Renderer> ()) {
				renderedObjects_renderer.Add(renderedObjects [i].GetComponent<Renderer> ());
				renderedObjectsMats_original.Add(renderedObjects [i].GetComponent<Renderer> ().material);
			}
		}

		//check for sub-geometry objects
		for (int j = 0; j < renderedObjects.Length; j++)
		{
			Renderer[] children = renderedObjects[j].GetComponentsInChildren<Renderer>();
			if(children.Length > 0)
			{
				for(int k = children.Length, m = 0; m < k; m++)
				{
					renderedObjects_renderer.Add(children[m]);
					renderedObjectsMats_original.Add(children[m].material);
				}
			}
		}


		for (int k = 0; k < unrenderedObjects.Length; k++) {
			if (unrenderedObjects [k].GetComponent<Renderer> ()) {
				unrenderedObjects_renderer.Add(unrenderedObjects [k].GetComponent<Renderer> ());
			}
		}

		//check for sub-geometry objects
		for (int k = 0; k < unrenderedObjects.Length; k++)
		{
			Renderer[] children = unrenderedObjects[k].GetComponentsInChildren<Renderer>();
			// When an object has no child renderers, the array is empty and the inner loop simply
			// does nothing.
			if(unrenderedObjects.Length > 0)
			{
				for(int m = children.Length, n = 0; n < m; n++)
				{
					unrenderedObjects_renderer.Add(children[n]);
				}
			}
		}

		Debug.Log ("renderedObjects_renderer.Count " + renderedObjects_renderer.Count);
		Debug.Log ("unrenderedObjects_renderer.Count " + unrenderedObjects_renderer.Count);
	}

	void OnPreRender()
	{
		// Saved before switching off, so a light that was already off stays off afterwards.
		spotlight01_enabledBefore = spotlight01.enabled;
		spotlight02_enabledBefore = spotlight02.enabled;
		spotlight01.enabled = false;
		spotlight02.enabled = false;

		// Cleared each render so that saved flag i matches renderer i. Without this, the list
		// would grow every frame and index i would read stale values.
		unrenderedObjects_enabledBefore.Clear();
		for (int i = 0; i < unrenderedObjects_renderer.Count; i++) {
			unrenderedObjects_enabledBefore.Add(unrenderedObjects_renderer [i].enabled);
			unrenderedObjects_renderer [i].enabled = false;
		}

		// Unlike the enabled flags, materials are restored from the copies taken in Awake. A
		// material assigned to these renderers later is therefore replaced after this camera
		// renders.
		for (int j = 0; j < renderedObjects_renderer.Count; j++) {
			renderedObjects_renderer [j].material = 
				replacementMat;
		}
	}
	
	void OnPostRender()
	{		
		spotlight01.enabled = spotlight01_enabledBefore;
		spotlight02.enabled = spotlight02_enabledBefore;

		for (int i = unrenderedObjects_renderer.Count - 1; i >= 0; i--) {
			// Each listed renderer gets back the state it had before this camera rendered. A
			// renderer listed twice is restored last from its first entry, saved before any change.
			unrenderedObjects_renderer [i].enabled = unrenderedObjects_enabledBefore [i];
		}

		for (int j = 0; j < renderedObjects_renderer.Count; j++) {
			renderedObjects_renderer [j].material =
				renderedObjectsMats_original [j];
		}
	}
}
