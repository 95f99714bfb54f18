using UnityEngine;
using System;

/// <summary>
/// At Awake, builds the rig under "Head". It replaces the scene's main camera with an orthographic
/// compositor camera, then adds two eye cameras (Stereo) or one pass-1 camera (Mono).
/// </summary>
public class CYBERO_StereoRig : MonoBehaviour {

	// Which stereo mode you want to run this programm in
	public StereoMode selectedStereoMode;

	// stereorendering
	private int currentStereoMode;

	private GameObject camMainObj;
	private Camera mainCam;
	public LayerMask mainCamMask;
	public GameObject StereoCamPrefab;
	public GameObject MainCamPrefab;

    // for the rendersettings
	public float InterpupillaryDistance;


    // rigs
    public GameObject MonoCamPrefab_pass1;
    private GameObject monoCam1_obj;
	public Camera monoCam1; // Only assigned in Mono nonstereo.
    public GameObject MonoCamPrefab_pass2;
    public GameObject monoCam2_obj; //don't set as private!
    public Camera monoCam2; // Only assigned in Mono nonstereo.

	private GameObject camLeftObj;
	private Camera leftCam; // Only assigned in Stereo.
	public RenderTexture leftRT;
	private GameObject projectionPlane11;
	public Material projectionLeftMat;
	
	private GameObject camRightObj;
	private Camera rightCam; // Only assigned in Stereo.
	public RenderTexture rightRT;
	private GameObject projectionPlane21;
	public Material projectionRightMat;

    //cache general
    private int currentScreenWidth;
	private int currentScreenHeight;
	private float camForwardOffset = 0.1f;
    //--------



	void Awake()
    { 
        // currentStereoMode starts at 0, so any unlisted mode logs a message and then runs the
        // Mono setup below.
        switch (selectedStereoMode)
		{
		case (StereoMode.Mono):
			{
				currentStereoMode = 0;
				break;
			}
		case (StereoMode.Stereo):
			{			
				currentStereoMode = 1;
				break;
			}
		default:
			{
				Debug.Log("CYBERO Stereo Rig: No stereo mode selected.");
				break;
			}
		}

		//cachings
		currentScreenWidth = Screen.width;
		currentScreenHeight = Screen.height;
		//-----------

		// check renderlayer index 29; assure that it has been defined correctly before proceeding
		String s1 = LayerMask.LayerToName(29);
		String s2 = String.Copy(s1);	//copy just to be sure
		s2 += 1.ToString();

		// The exact name IGDstereo at index 29 passes. Any other name logs the alert, and setup
		// continues either way.
		if (String.CompareOrdinal (s2, "IGDstereo1") == 0) {
			Debug.Log ("CYBERO: Renderlayer 'IGDstereo' successfully detected.");
		} else if (String.CompareOrdinal (s2, "1") == 0 || (String.CompareOrdinal (s2, s1 + 1.ToString ()) == 0)) {
			Debug.Log ("CYBERO Alert: Renderlayer 'IGDstereo' has not been defined or is spelled wrong. Quit and define renderlayer 'IGDstereo' at index 29, then restart.");
		}

		// replace and move "standard" camera into the head header
		//-------

		GameObject original_camObj = Camera.main.gameObject;
		// Clearing the tag stops Camera.main from returning this object afterwards.
		original_camObj.tag = "Untagged";

		Instantiate (MainCamPrefab, original_camObj.transform.position, original_camObj.transform.rotation);
		// The new camera is located by its clone name, so exactly one object with that name must
		// exist.
		camMainObj = GameObject.Find ("PrefabMainCam(Clone)");


		camMainObj.transform.position = original_camObj.transform.position;
		camMainObj.transform.rotation = original_camObj.transform.rotation;

		// camera must be child of object or else it will NOT follow after GO destroyed
		camMainObj.transform.parent = GameObject.Find ("Head").transform;		//use CYBERO_standardcam prefab

		camMainObj.transform.name = "Main Camera CYBERO";

		mainCam = camMainObj.GetComponent<Camera> ();
		// Size 1 with clip planes 1..3 sees only a thin slab in front, filtered by mainCamMask.
		// Depth 999 draws it after lower-depth cameras.
		mainCam.orthographic = true;
		mainCam.orthographicSize = (1);
		mainCam.depth = 999;
		mainCam.nearClipPlane = 1;
		mainCam.farClipPlane = 3;							
		mainCam.cullingMask = mainCamMask;
		mainCam.renderingPath = RenderingPath.VertexLit;
		mainCam.backgroundColor = Color.black;
		//-------

		//pre-requisite
		if (currentStereoMode == 1) {	//== Stereo

			//set stereo cam 1
			Instantiate (StereoCamPrefab, camMainObj.transform.position, camMainObj.transform.rotation);
			camLeftObj = GameObject.Find ("PrefabStereoCam(Clone)");
			// The left camera is renamed before the second Instantiate, so the next Find by the
			// clone name returns the right camera.
			camLeftObj.name = "CYBERO_LeftCam(Prefab)";


			camLeftObj.transform.position = GameObject.Find ("Head").transform.position;		//all cams must be on the position of head
			camLeftObj.transform.rotation = GameObject.Find ("Head").transform.rotation;		//all cams must be on the position and rotation of head
			camLeftObj.transform.parent = GameObject.Find ("Head").transform;					//all cams must be under head hierarchy
			// Translate works in local space after parenting. With IPD 0.064, each eye sits 0.032
			// either side of the head centre.
			camLeftObj.transform.Translate(new Vector3 (0 - (InterpupillaryDistance / 2), 0, 0));//move cam bit on x axis

			leftCam = camLeftObj.GetComponent<Camera> ();
			leftCam.targetTexture = leftRT;

			//set stereo cam 2
			Instantiate (StereoCamPrefab, camMainObj.transform.position, camMainObj.transform.rotation);
			camRightObj = GameObject.Find ("PrefabStereoCam(Clone)");
			camRightObj.name = "CYBERO_RightCam";

			camRightObj.transform.position = GameObject.Find ("Head").transform.position;		//all cams must be on the position of head
			camRightObj.transform.rotation = GameObject.Find ("Head").transform.rotation;		//all cams must be on the position and rotation of head
			camRightObj.transform.parent = GameObject.Find ("Head").transform;					//all cams must be under head hierarchy
			camRightObj.transform.Translate(new Vector3 (InterpupillaryDistance / 2, 0, 0));	//move cam bit on x axis

			rightCam = camRightObj.GetComponent<Camera> ();
			rightCam.targetTexture = rightRT;

			// "Stereo Render" must be an active object with this name, or Find returns null and
			// this line throws.
			GameObject.Find ("Stereo Render").SetActive (false);	//is the render output quad that displays the pass1 images and transforms them
			original_camObj.SetActive(false);	//= screen render - original camera is not being used anymore

			// Once unparented, the compositor camera no longer follows head movement or rotation.
			camMainObj.transform.parent = null;                                                     // releasing the parent from main cam, to be able to stop its rotation
			camMainObj.isStatic = true;
		}


		//pre-requisite
		else if (currentStereoMode == 0) {	//== Mono non-stero

			//get rigs
			monoCam1_obj = Instantiate (MonoCamPrefab_pass1, camMainObj.transform.position, camMainObj.transform.rotation) as GameObject;

			monoCam1_obj.name = "CYBERO_MonoCamPass1(Prefab)";

			monoCam1_obj.transform.position = GameObject.Find ("Head").transform.position;		//all cams must be on the same position
			monoCam1_obj.transform.rotation = GameObject.Find ("Head").transform.rotation;		//all cams must be on the position and rotation of head
			monoCam1_obj.transform.parent = GameObject.Find ("Head").transform;					//all cams must be under head hierarchy
			// Moves the camera 0.1 units forward along the head's local z.
			monoCam1_obj.transform.Translate(new Vector3 (0, 0, camForwardOffset));					//move cam bit on z axis

			monoCam1 = monoCam1_obj.transform.GetComponent<Camera> ();

			// make single camera's original version not render (all other calar.)
			original_camObj.SetActive(false);													//= screen render - original camera is not being used anymore

			camMainObj.transform.parent = null;                                                     // releasing the parent from main cam, to be able to stop its rotation
			camMainObj.isStatic = true;
        }
    }
		

	// controlling renderLayer on child objects
	//--------------

	public static void ChangeLayers(GameObject go, int layer)
	{
		// Recurses through the whole hierarchy; the recursion depth equals the hierarchy depth.
		go.layer = layer;

		foreach (Transform tp in go.transform)
		{
			ChangeLayers (tp.gameObject, layer);
		}
	}

	public static GameObject getChildGameObject(GameObject fromGameObject, string withName) {
		// Includes inactive objects and fromGameObject itself. Returns the first depth-first
		// match, or null.
		Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform>(true);
		foreach (Transform t in ts) if (t.gameObject.name == withName) return t.gameObject;
		return null;
	}
	//----------------

}
