using UnityEngine;
using System.IO;
using System;

public class ScreenshotOfCam : MonoBehaviour {

	public bool snap = false; // If true, one screenshot is saved in the next frame
	private int systemWebcamIndex = 1;
	private Camera thisCam;
	private WebCamTexture wctVar;

	private GameObject adressedPlane;
	private Material adressedPlaneMaterial;
	private Renderer adressedPlaneRenderer;

	private Texture2D croppedImage;
	private Color[] croppedSourceImagePxArray = new Color[640 * 360];

	void Awake()
	{
		thisCam = GetComponent<Camera>();
	}

	void Start () {

		wctVar = new WebCamTexture();       
		// Uses device index 1, so it throws with fewer than two webcams.
		wctVar.deviceName = WebCamTexture.devices[systemWebcamIndex].name;
		wctVar.Play();

		croppedImage = new Texture2D(7680, 4320, TextureFormat.RGB24, false);		//needs to be same measure than the camera later on
	}

	void Update () {
		if (snap)
		{
			//snap to png screenshot

			// create a texture in memory
			Texture2D fullImage = new Texture2D(7680, 4320, TextureFormat.RGB24, false);		//needs to be same measure than the camera later on

			// The Texture2D, RenderTexture and ReadPixels rect must all be 7680x4320 and match
			// each other.
			RenderTexture rt = new RenderTexture(7680, 4320, 24);		//needs to be same measure than the camera later on
			thisCam.targetTexture = rt;
			thisCam.Render();

			// ReadPixels copies from RenderTexture.active, so rt must be active first. Target and
			// active are cleared before rt is destroyed.
			RenderTexture.active = rt;
			fullImage.ReadPixels(new Rect (0, 0, 7680, 4320), 0, 0);	////needs to be same measure than the camera later on

			thisCam.targetTexture = null;
			RenderTexture.active = null;
			DestroyImmediate(rt);

			// encode texture into PNG
			byte[] bytes = fullImage.EncodeToPNG();
			Destroy(fullImage);


			//save to file ...
			string filename = Application.dataPath + "/Screenshots/render" + System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".png";

			// Throws if the Screenshots folder is missing. Names change only once per second, so
			// two snaps within one second overwrite each other.
			System.IO.File.WriteAllBytes(filename, bytes);

			Debug.Log(string.Format("Took screenshot to: {0}", filename));
			snap = false;
		}
	}
}
