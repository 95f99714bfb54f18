/*
 * Turns shadow casting and shadow receiving off on two tagged groups of renderers while this
 * camera renders, then puts them back. Start gathers each group from the tagged objects and their
 * children, and records each renderer's shadowCastingMode and receiveShadows in lists aligned by
 * index. OnPreRender switches both off on every listed renderer, and OnPostRender copies the
 * recorded values back, so other cameras keep the shadows. The values are recorded only once, so
 * any later change to these renderers is overwritten after each render of this camera.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using System.Collections.Generic;


//only get geometry that has shadows which are casted on others

public class CYBERO_CamRenderNoShadows : MonoBehaviour {

	private string renderedObjectsTag1 = "CYBERO_aogeometry_true";
	private string renderedObjectsTag2 = "CYBERO_aogeometry_false";

	private GameObject[] renderedObjects;
	private GameObject[] renderedObjects2;

	private List<Renderer> renderedObjects_renderer = new List<Renderer>();
	private List<Renderer> renderedObjects2_renderer = new List<Renderer>();

	/// <summary>
	/// Entry i holds the mode that renderer i had when Start ran. The same holds for the
	/// receive-shadow lists below.
	/// </summary>
	private List<ShadowCastingMode> renderedObjects_originalMode = new List<ShadowCastingMode>();
	private List<ShadowCastingMode> renderedObjects2_originalMode = new List<ShadowCastingMode>();

	private List<bool> renderedObjects_originalReceiveShadows = new List<bool>();
	private List<bool> renderedObjects2_originalReceiveShadows = new List<bool>();
    
    void Start ()
	{
		renderedObjects = GameObject.FindGameObjectsWithTag (renderedObjectsTag1);
		renderedObjects2 = GameObject.FindGameObjectsWithTag (renderedObjectsTag2);

		//check for "main" geometry objects that perhaps includes just parents
		for (int i = 0; i < renderedObjects.Length; i++) {
			if (renderedObjects [i].GetComponent<Renderer> ()) {
				renderedObjects_renderer.Add (renderedObjects [i].GetComponent<Renderer> ());
			}
		}

		//check for sub-geometry objects
		for (int j = 0; j < renderedObjects.Length; j++) {
			// A tagged object's own Renderer also appears in this array, so it is listed a second
			// time and gets the same saved values twice.
			Renderer[] children = renderedObjects [j].GetComponentsInChildren<Renderer> ();
			if (children.Length > 0) {
				for (int k = children.Length, m = 0; m < k; m++) {
					renderedObjects_renderer.Add (children [m]);
				}
			}
		}

		//copies
		for (int i = 0; i < renderedObjects_renderer.Count; i++) {
			// Recorded after the gather loops and before any render, so these are the scene's own
			// settings, never the Off values set in OnPreRender.
			renderedObjects_originalMode.Add (renderedObjects_renderer [i].shadowCastingMode);
			renderedObjects_originalReceiveShadows.Add (renderedObjects_renderer [i].receiveShadows);
		}

		////2
		//check for "main" geometry objects that perhaps includes just parents
		for (int i = 0; i < renderedObjects2.Length; i++) {
			if (renderedObjects2 [i].GetComponent<Renderer> ()) {
				renderedObjects2_renderer.Add (renderedObjects2 [i].GetComponent<Renderer> ());
			}
		}

		//check for sub-geometry objects
		for (int j = 0; j < renderedObjects2.Length; j++) {
			Renderer[] children = renderedObjects2 [j].GetComponentsInChildren<Renderer> ();
			if (children.Length > 0) {
				for (int k = children.Length, m = 0; m < k; m++) {
					renderedObjects2_renderer.Add (children [m]);
				}
			}
		}

		//copies
		for (int i = 0; i < renderedObjects2_renderer.Count; i++) {
			renderedObjects2_originalMode.Add (renderedObjects2_renderer [i].shadowCastingMode);
			renderedObjects2_originalReceiveShadows.Add (renderedObjects2_renderer [i].receiveShadows);
		}
	}

	void OnPreRender()
	{
		for (int i = 0; i < renderedObjects_renderer.Count; i++) {
			renderedObjects_renderer [i].shadowCastingMode = ShadowCastingMode.Off;
			renderedObjects_renderer [i].receiveShadows = false;
		}
		// The second group gets the same treatment; it is kept in its own lists only because it
		// comes from a separate tag.
		for (int i = 0; i < renderedObjects2_renderer.Count; i++) {
			renderedObjects2_renderer [i].shadowCastingMode = ShadowCastingMode.Off;
			renderedObjects2_renderer [i].receiveShadows = false;
		}
	}
	
	void OnPostRender()
	{
		for (int i = 0; i < renderedObjects_renderer.Count; i++) {
			// Restores by index, which relies on each recorded list having been filled in the same
			// order as its renderer list.
			renderedObjects_renderer [i].shadowCastingMode = renderedObjects_originalMode [i];
			renderedObjects_renderer [i].receiveShadows = renderedObjects_originalReceiveShadows [i];
		}
		for (int i = 0; i < renderedObjects2_renderer.Count; i++) {
			renderedObjects2_renderer [i].shadowCastingMode = renderedObjects2_originalMode [i];
			renderedObjects2_renderer [i].receiveShadows = renderedObjects2_originalReceiveShadows [i];
		}
	}
}
