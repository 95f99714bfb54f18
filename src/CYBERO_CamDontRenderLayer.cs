/*
 * Draws every renderer on objects tagged chosenRenderlayer, and on their children, with renderMat
 * while this camera renders, with the two named spotlights switched off. OnPostRender restores the
 * spotlights' enabled states and the materials saved in Awake, so other cameras see the scene
 * unchanged. The renderer list and the material list are filled together and stay aligned by
 * index.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class CYBERO_CamDontRenderLayer : MonoBehaviour {
	public string chosenRenderlayer = "IGDaogeometry";
	private GameObject[] renderedObjects;
	private List<Renderer> renderedObjects_renderer = new List<Renderer>();
	private List<Material> renderedObjectsMats_original = new List<Material>();

	Light spotlight01;
	Light spotlight02;
	bool spotlight01_enabledBefore;
	bool spotlight02_enabledBefore;

	public Material renderMat;

	void Awake ()
	{
		// chosenRenderlayer is used as a tag here, not as a layer.
		renderedObjects = GameObject.FindGameObjectsWithTag (chosenRenderlayer);
		
		spotlight01 = GameObject.Find("Spotlight(Kalt)").GetComponent<Light>();
		spotlight02 = GameObject.Find("Spotlight(Warm)").GetComponent<Light>();

		//check for "main" geometry objects that perhaps includes just parents
		for (int n = 0; n < renderedObjects.Length; n++) {
			if (renderedObjects [n].GetComponent<Renderer> ()) {
				renderedObjects_renderer.Add (renderedObjects [n].GetComponent<Renderer> ());
				renderedObjectsMats_original.Add (renderedObjects [n].GetComponent<Renderer> ().material);
			}
		}

		//check for sub-geometry objects
		for (int i = 0; i < renderedObjects.Length; i++) {
			// GetComponentsInChildren also returns the object's own Renderer, so a tagged object
			// that has a renderer is listed a second time here. Its material is then restored once
			// for each entry.
			Renderer[] children = renderedObjects [i].GetComponentsInChildren<Renderer> ();
			if (children.Length > 0) {
				for (int j = children.Length, m = 0; m < j; m++) {
					renderedObjects_renderer.Add (children [m]);
					renderedObjectsMats_original.Add (children [m].material);
				}
			}
		}

		Debug.Log ("renderedObjects_renderer.Count " + renderedObjects_renderer.Count);
		Debug.Log ("renderedObjectsMats_original.Count " + renderedObjectsMats_original.Count);
	}

	void OnPreRender()
	{
		// The states are saved before the lights are turned off, so OnPostRender restores whatever
		// each light had, which may be off.
		spotlight01_enabledBefore = spotlight01.enabled;
		spotlight02_enabledBefore = spotlight02.enabled;
		spotlight01.enabled = false;
		spotlight02.enabled = false;

		renderedObjects_renderer [0].material = renderMat;

		for (int i = 0; i < renderedObjects_renderer.Count; i++) {
			renderedObjects_renderer [i].material = 
				renderMat;
		}
	}

	void OnPostRender()
	{		
		spotlight01.enabled = spotlight01_enabledBefore;
		spotlight02.enabled = spotlight02_enabledBefore;

		renderedObjects_renderer [0].material = renderedObjectsMats_original [0];

		// Index i of the saved materials belongs to renderer i because Awake added both lists in
		// the same order.
		for (int i = 0; i < renderedObjects_renderer.Count; i++) {
			renderedObjects_renderer [i].material =
				renderedObjectsMats_original [i];
		}
	}
}
