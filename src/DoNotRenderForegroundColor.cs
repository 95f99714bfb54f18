/*
 * Makes the renderers under objects tagged targetTag2 appear only as shadow casters in this
 * camera. Before each render every gathered renderer is set to ShadowsOnly, so it draws no colour
 * but still casts shadows, and afterwards each is set to On. Start gathers the renderers once,
 * from the tagged objects and their children.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using System.Collections.Generic;

public class DoNotRenderForegroundColor : MonoBehaviour {

	public string targetTag = "3dObjects";
	public string targetTag2 = "Augmented3dModels_root";

	private GameObject[] augmentedObjects;
	private GameObject[] augmentedObjects2;

	private List<Renderer> augmentedObjectsRenderers = new List<Renderer> ();
	private List<Material> augmentedObjectsOriginalMats = new List<Material> ();

	public Material shadowCasterMat;
	public Material glassMaterial;

	// Use this for initialization
	void Start () {

		augmentedObjects2 = GameObject.FindGameObjectsWithTag (targetTag2);

		//check for "main" geometry objects that perhaps includes just parents
		for (int i = 0; i < augmentedObjects2.Length; i++) {
			if (augmentedObjects2 [i].GetComponent<Renderer> ()) {
				augmentedObjectsRenderers.Add(augmentedObjects2 [i].GetComponent<Renderer> ());
				augmentedObjectsOriginalMats.Add(augmentedObjects2 [i].GetComponent<Renderer> ().material);
			}
		}

		//check for sub-geometry objects
		for (int j = 0; j < augmentedObjects2.Length; j++)
		{
			// This array also holds the tagged object's own Renderer, so that renderer appears
			// twice in the list.
			Renderer[] children = augmentedObjects2[j].GetComponentsInChildren<Renderer>();
			if(children.Length > 0)
			{
				for(int k = children.Length, m = 0; m < k; m++)
				{
					augmentedObjectsRenderers.Add(children[m]);
					augmentedObjectsOriginalMats.Add(children[m].material);
				}
			}
		}

		print ("augmentedObjects2.Length " + augmentedObjects2.Length);
	}


	void OnPreRender()
	{
		for (int i = 0; i < augmentedObjectsRenderers.Count; i++) {
			// ShadowsOnly leaves the renderer out of colour rendering while keeping it in shadow
			// casting.
			augmentedObjectsRenderers [i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.ShadowsOnly;
		}
	}
	
	void OnPostRender()
	{
		for (int i = 0; i < augmentedObjectsRenderers.Count; i++) {
			// The mode is set to On instead of being restored from a saved value, so a renderer
			// that started as Off or TwoSided is left On after this camera renders.
			augmentedObjectsRenderers [i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
	}
}
