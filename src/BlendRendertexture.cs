/*
 * Post-processes this camera's image: copies the frame to the destination, then blits
 * blendedTexture over it through blendMaterial, so that material decides how the two mix.
 */
using UnityEngine;

public class BlendRendertexture : MonoBehaviour {

    private Camera thisCamera;

    public RenderTexture blendedTexture;
    public Material blendMaterial;

	// Use this for initialization
	void Start () {
        thisCamera = GetComponent<Camera>();

	}

	// Update is called once per frame
	void Update () {}


	void OnPreRender()
	{
	}


    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination);
        Graphics.Blit(blendedTexture, destination, blendMaterial);
    }
}
