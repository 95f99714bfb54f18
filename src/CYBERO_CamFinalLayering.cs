/*
 * Composites the final screen image after this camera renders, taking every texture, material,
 * size and offset from the State_RenderingPattern component on the object named CYBERO_logic.
 * Awake, Start and then Update each try to find that component. OnPostRender uses it without a
 * null check, so it must be found before the first render. In splash-screen state one full-screen
 * texture is drawn. Otherwise the mono world image is drawn twice side by side, with a cursor on
 * each half and optional shade overlays, and a fade overlay goes on top.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class CYBERO_CamFinalLayering : MonoBehaviour {			//render texture_pass1 + render texture_pass2 to current target (active)

	// Avoid any kind of racing conditions - handle references for the statemachine in a relative casual way
	bool referencesSet;
    
    //Pulling important variable in from the remote script as it is delayed by one frame
    private bool fadeIndependentTrigger_delta;

    /// <summary>
    /// Every value drawn in OnPostRender comes from this component. It stays null until one of the
    /// lookups finds it.
    /// </summary>
    State_RenderingPattern statemachinePatternRef;

    void Awake()
	{
		CYBERO_StereoRig igdstereo = GameObject.Find ("Head").gameObject.GetComponent<CYBERO_StereoRig> ();

        // The same lookup is repeated in Start and Update, so the reference resolves whether or
        // not CYBERO_logic exists yet at Awake.
        if (statemachinePatternRef == null)
        {
            statemachinePatternRef = GameObject.Find("CYBERO_logic")?.GetComponent<State_RenderingPattern>();
            if (statemachinePatternRef != null)
            {
                referencesSet = true;
                Debug.Log("Reference to Statemachine Rendering set! Name: " + statemachinePatternRef);
            }
        }
    }

    void Start () 
	{
		if (statemachinePatternRef == null)
		{
			statemachinePatternRef = GameObject.Find("CYBERO_logic")?.GetComponent<State_RenderingPattern>();
			if (statemachinePatternRef != null)
			{
				referencesSet = true;
				Debug.Log("Reference to Statemachine Rendering set! Name: " + statemachinePatternRef);
			}
		}
	}


    void Update()
    {
        // Once this branch completes, referencesSet stays true and the lookup is not tried again,
        // even if GetComponent found nothing. If GameObject.Find returns null, the call throws
        // before the flag is set, and the lookup runs again next frame.
        if (referencesSet == false && (statemachinePatternRef == null))
        {
            statemachinePatternRef = GameObject.Find("CYBERO_logic").GetComponent<State_RenderingPattern>();
            referencesSet = true;
            Debug.Log("Reference to Statemachine Rendering set! Name: " + statemachinePatternRef);
        }
    }

	void OnPreRender()
	{
	}

    void OnPostRender()
	{
        // Fog is off for these screen-space draws. Afterwards it is set to true, not to whatever
        // it was before.
        RenderSettings.fog = false;

        GL.PushMatrix ();

		// This sets pixel coordinates with (0,0) at the top left and y growing downward, so every
		// Rect below is in screen pixels taken from the sizes cached by the state machine.
		GL.LoadPixelMatrix (0, statemachinePatternRef.currentScreenWidth, statemachinePatternRef.currentScreenHeight, 0);
		
		if (statemachinePatternRef.currentState == statemachinePatternRef.splashscreenMode) {
			Graphics.DrawTexture (new Rect (0, 0, statemachinePatternRef.currentScreenWidth, statemachinePatternRef.currentScreenHeight), statemachinePatternRef.splashscreenTexture, statemachinePatternRef.mat_layering_pass1);
		}
		else {
			// Both halves get the same world image, and horicontalOffsetValue pushes them apart.
			// With width 1920 (half 960) and offset 10, the left copy covers x −10 to 950 and the
			// right copy covers 970 to 1930.
			Graphics.DrawTexture (new Rect (0 - statemachinePatternRef.horicontalOffsetValue, 0, statemachinePatternRef.currentScreenWidthHalf, statemachinePatternRef.currentScreenHeight), statemachinePatternRef.worldcam_mono_pass1, statemachinePatternRef.mat_layering_pass1);
			Graphics.DrawTexture (new Rect (statemachinePatternRef.currentScreenWidthHalf + statemachinePatternRef.horicontalOffsetValue, 0, statemachinePatternRef.currentScreenWidthHalf, statemachinePatternRef.currentScreenHeight), statemachinePatternRef.worldcam_mono_pass1, statemachinePatternRef.mat_layering_pass1);

			// Each cursor is centred in its half at the quarter width minus half the cursor width,
			// then moved outward by the stereo and horizontal offsets. With width 1920, quarter
			// 480, half-width 16 and zero offsets, the left x is 464 and the right x is 480+960−16
			// = 1424. The same half-width is subtracted from the vertical centre.
			Graphics.DrawTexture (new Rect (statemachinePatternRef.currentScreenWidthQuarter - statemachinePatternRef.cursorTextureWidthHalf - statemachinePatternRef.cursorOffsetStereoscopicValue - statemachinePatternRef.horicontalOffsetValue, statemachinePatternRef.currentScreenHeightHalf - statemachinePatternRef.cursorTextureWidthHalf, statemachinePatternRef.cursorTextureRenderWidth, statemachinePatternRef.cursorTextureRenderHeight), statemachinePatternRef.cursorTextures[statemachinePatternRef.cursorAnimationFrameNow], statemachinePatternRef.cursorMaterial);
			Graphics.DrawTexture (new Rect (statemachinePatternRef.currentScreenWidthQuarter + statemachinePatternRef.currentScreenWidthHalf - statemachinePatternRef.cursorTextureWidthHalf + statemachinePatternRef.cursorOffsetStereoscopicValue + statemachinePatternRef.horicontalOffsetValue, statemachinePatternRef.currentScreenHeightHalf - statemachinePatternRef.cursorTextureWidthHalf, statemachinePatternRef.cursorTextureRenderWidth, statemachinePatternRef.cursorTextureRenderHeight), statemachinePatternRef.cursorTextures[statemachinePatternRef.cursorAnimationFrameNow], statemachinePatternRef.cursorMaterial);

			if (statemachinePatternRef.effects_shadesActive == true) {
				// Both shade overlays are full-screen and shifted by twice
				// cursorOffsetStereoscopicValue, the left one toward negative x and the right one
				// toward positive x.
				Graphics.DrawTexture(new Rect(0 - statemachinePatternRef.cursorOffsetStereoscopicValue - statemachinePatternRef.cursorOffsetStereoscopicValue, 0, statemachinePatternRef.currentScreenWidth, statemachinePatternRef.currentScreenHeight), statemachinePatternRef.fxShadesTexture_now_left, statemachinePatternRef.mat_layering_pass3);
			}
			if (statemachinePatternRef.effects_shadesActive == true) {
				Graphics.DrawTexture (new Rect (0 + statemachinePatternRef.cursorOffsetStereoscopicValue + statemachinePatternRef.cursorOffsetStereoscopicValue, 0, statemachinePatternRef.currentScreenWidth, statemachinePatternRef.currentScreenHeight), statemachinePatternRef.fxShadesTexture_now_right, statemachinePatternRef.mat_layering_pass3);
			}
		}

		//---------fading----------

		if (statemachinePatternRef.fadingPhase == true) {						//Fade-In
			// Color is a struct, so the alpha is changed on a copy that is then written back to
			// the material.
			Color temp = statemachinePatternRef.mat_fade.color;
			// Opacity is read fresh on every render, so this overlay follows that navigation value
			// directly, with no timing of its own.
			temp.a = statemachinePatternRef.navigationStateRef.moving_distanceUserToObjectPercentage;	//updating opacity value
			statemachinePatternRef.mat_fade.color = temp;												    //updating opacity value

			Graphics.DrawTexture(new Rect(0, 0, statemachinePatternRef.currentScreenWidth, statemachinePatternRef.currentScreenHeight), statemachinePatternRef.fadeTexture, statemachinePatternRef.mat_fade);
		}
		else if (statemachinePatternRef.fadingPhase == false) {
			// This runs only when fadingPhase is false, so the two fade overlays never draw in the
			// same render.
			if (statemachinePatternRef.fadeIndependentTrigger == true) {								//Fade-In
				Color _temp = statemachinePatternRef.fadeIndependentMat.color;
				_temp.a = statemachinePatternRef.fadeIndependentOpacityNow;							//updating opacity value
				statemachinePatternRef.fadeIndependentMat.color = _temp;							//updating opacity value

				Graphics.DrawTexture(new Rect(0, 0, statemachinePatternRef.currentScreenWidth, statemachinePatternRef.currentScreenHeight), statemachinePatternRef.fadeIndependentTexture, statemachinePatternRef.fadeIndependentMat);
			}
			else if (statemachinePatternRef.fadeIndependentTrigger == false && fadeIndependentTrigger_delta == true) {		//one time only, then reset to start (better safe then sorry because of async mode)
				// Nothing is drawn in this branch. The material goes back to black at
				// fadeIndependentOpacityStart, so the next independent fade starts from that
				// opacity.
				Color _temp = new Color (0, 0, 0, statemachinePatternRef.fadeIndependentOpacityStart);
				statemachinePatternRef.fadeIndependentMat.color = _temp;
			}
		}

        // Pops the matrix pushed before LoadPixelMatrix, so later rendering gets its previous
        // projection back.
        GL.PopMatrix ();

        RenderSettings.fog = true;

        // Taken after this render, so the next render sees the value this one saw: the reset
        // branch above runs once, when the live trigger has turned false while this copy is true.
        fadeIndependentTrigger_delta = statemachinePatternRef.fadeIndependentTrigger;
    }
}
