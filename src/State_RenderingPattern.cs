/*
 * Drives the overlay and render-target side of the lab. Awake reads the screen size once and
 * derives cursor and logo sizes from it, loads the cursor image sequence and starts in the
 * splashscreen rendering state. Start builds the render texture that the stereo rig's mono camera
 * draws into. Each Update runs the current rendering state and advances a timed opacity fade while
 * fadeIndependentTrigger is set. In either of the navigation machine's two gazing states, it also
 * picks the cursor frame from the gaze level. Other code switches states by assigning currentState
 * and starts fades by setting the trigger.
 */
using UnityEngine;

public class State_RenderingPattern : MonoBehaviour
{
    
    #region Adjustable VARIABLES
    public bool GUI_popupActive;
    public bool effects_shadesActive;
    /// <summary>
    /// SetNewFxShadeTexture indexes both arrays with 0 to 4, so each needs at least five entries.
    /// </summary>
    public Texture[] fxShadesTextures_left = new Texture[5];
    public Texture[] fxShadesTextures_right = new Texture[5];
    public Texture fxShadesTexture_now_left;
    public Texture fxShadesTexture_now_right;
    public Texture textureSchablone;
    public Material matSchablone;
    public Texture splashscreenTexture;
    public float splashscreenDuration = 0.5f;
    /// <summary>
    /// When the trigger is set, Update ramps fadeIndependentOpacityNow from
    /// fadeIndependentOpacityEnd to fadeIndependentOpacityStart over fadeIndependentDuration real
    /// seconds. It then sets the opacity to 0 and clears the trigger.
    /// </summary>
    public bool fadeIndependentTrigger;
    public float fadeIndependentOpacityStart;
    public float fadeIndependentOpacityNow;
    public float fadeIndependentDuration = 2f;
    float fadeIndependentWorldTime;
    float fadeIndependentStartTime;
    public float fadeIndependentOpacityEnd = 1f;
    public Material fadeIndependentMat;
    public Texture fadeIndependentTexture;
    public int cursorAnimation_currentFrameNumber;
    public Texture cursorAnimation_currentFrameTexture;
    public Texture worldcam_mono_pass1;
    public Texture worldcam_mono_pass2;      // Post FX Frame buffer, eg shades

    /// <summary>
    /// Start divides the screen width by this to get horicontalOffsetValue; for example, 1920 / 37
    /// rounds to 52.
    /// </summary>
    public float horicontalOffsetFactor = 37f;
    public int horicontalOffsetValue;
    public int currentScreenWidth;
    public int currentScreenHeight;
    public int currentScreenWidthHalf;
    public int currentScreenHeightHalf;
    public int currentScreenWidthQuarter;
    public int currentScreenHeightQuarter;

    CYBERO_CardboardRenderingRes IGDrenderingResRef;

    public Material mat_layering_pass1;
    public Material mat_layering_pass2;      //shades
    public Material mat_layering_pass3;
    public Texture fadeTexture;
    public Material mat_fade;

    public Texture logoTexture;
    public Material logoMaterial;
    public int logoTextureWidthHalf;       
    public int logoTextureRenderWidth;     //Final render dimensions on screen (actual image dimensions (source) are given by the png/jpg used, graphics get scaled accordingly during render)
    public int logoTextureRenderHeight;
    public int logoOffsetStereoscopicValue;
    public int logoOffsetHoricontal;
    public int logoOffsetVertical;

    public Texture cursorTexture;
    public Material cursorMaterial;
    public int cursorTextureWidthHalf;       
    public int cursorTextureRenderWidth;     //Final render dimensions on screen (actual image dimensions (source) are given by the png/jpg used, graphics get scaled accordingly during render)
    public int cursorTextureRenderHeight;
    private float cursorOffsetStereoscopicFactor = -0.1f;
    public int cursorOffsetStereoscopicValue;
    Object[] cursorTextureObjects;
    private string cursorTexturesPath = "Cursor/V4_juliaSeq3";
    public Texture[] cursorTextures;
    /// <summary>
    /// Frame range within cursorTextures. End comes from the loaded sequence length, and Now is
    /// written from the gaze level while gazing.
    /// </summary>
    public int cursorAnimationFrameStart ;
    public int cursorAnimationFrameEnd;
    public int cursorAnimationFrameNow;

    private bool referencesSet;

    public IVirtualLabStatePattern navigationStateRef;
    public bool fadingPhase;
    //available states
    [HideInInspector] public Statemachine_Rendering currentState;
    [HideInInspector] public State_Rendering_DetailModeTo stateDetailModeTo;
    [HideInInspector] public State_Rendering_DetailModeFrom stateDetailModeFrom;
    [HideInInspector] public State_Rendering_DetailMode stateDetailMode;
    [HideInInspector] public State_Rendering_MoveMode stateMoveMode;
    [HideInInspector] public State_Rendering_Splashscreen splashscreenMode;

    #endregion

    #region Private VALUES    
    private float stopwatchTime;
    private float stopwatchStartTime;
    public float stopwatchTreshold;
    #endregion

    #region Unity Functions
    void Update()
    {
        // The rendering state runs first, so a state that sets fadeIndependentTrigger, as the
        // splashscreen does, has its fade step run in this same frame.
        currentState.VirtualLab_Rendering_Update();

        if (fadeIndependentTrigger)
        {
            IncreaseTimer_FadeIndependent();
            // Example with duration 2, end 1 and start 0: at 0.5 s this gives 0.5 * (0 - 1) / 2 +
            // 1 = 0.75. On the first frame after the trigger only the start time is recorded, so
            // elapsed time is still 0 and the opacity equals fadeIndependentOpacityEnd.
            fadeIndependentOpacityNow = Map(fadeIndependentWorldTime, 0, fadeIndependentDuration, fadeIndependentOpacityEnd , fadeIndependentOpacityStart);
            
            // At or past the duration, the opacity is forced to 0 rather than left at
            // fadeIndependentOpacityStart. The timers are cleared so the next trigger starts from
            // zero.
            if(fadeIndependentWorldTime >= fadeIndependentDuration)
            {
                Debug.Log("fade reset!");
                fadeIndependentOpacityNow = 0;
                ResetTimers_FadeIndependent();
                fadeIndependentTrigger = false;
            }
        }

        // The cursor frame follows the gaze level only in the gazing-active and gazing-declining
        // states. In any other state, cursorAnimationFrameNow keeps the value it was last given.
        if (navigationStateRef.currentState == navigationStateRef.stateGazingAct)
        {
            CursorAnimationUpdate();
        }
        else if (navigationStateRef.currentState == navigationStateRef.stateGazingDecl)
        {
            CursorAnimationUpdate();
        }
    }

    public void SetNewFxShadeTexture()
    {
        // Random.Range with float arguments includes both ends, so rounding yields 0 to 4. The
        // values 0 and 4 each cover a range half as wide as 1, 2 and 3, so they come up half as
        // often.
        int randomNumber = (int)Mathf.Round(UnityEngine.Random.Range(0f, 4f));
        fxShadesTexture_now_left = fxShadesTextures_left[randomNumber];
        fxShadesTexture_now_right = fxShadesTextures_right[randomNumber];
    }

    /// <summary>
    /// Returns null until Start has created the texture.
    /// </summary>
    public RenderTexture ReturnFirstPassRT()
    {
        return monoRT_p1;
    }

    public RenderTexture monoRT_p1;
    private int monoRT_p1_width = 1024;
    private int monoRT_p1_height = 2048;

    public RenderTexture monoRT_p2;
    private int monoRT_p2_width = 512;
    private int monoRT_p2_height = 1024;

    void InitLabObjectsList()
    {
    }


    public GameObject myCamObj;
    public GameObject myCamObjRoot;
    /// <summary>
    /// Runs before any Start, so everything here depends only on components of this object and on
    /// objects found by name.
    /// </summary>
    private void Awake()
    {
        // Requires a GUI_startupPopup on this object. The flag is copied once and not kept in sync
        // afterwards.
        GUI_popupActive = gameObject.GetComponent<GUI_startupPopup>().GUI_popupActive;

        cursorTextureRenderWidth = 0;
        cursorTextureRenderHeight = 0;

        stateMoveMode = new State_Rendering_MoveMode(this);
        stateDetailModeTo = new State_Rendering_DetailModeTo(this);
        stateDetailModeFrom = new State_Rendering_DetailModeFrom(this);
        stateDetailMode = new State_Rendering_DetailMode(this);
        splashscreenMode = new State_Rendering_Splashscreen(this);


        myCamObj = GameObject.Find("CardboardMain").gameObject.transform.Find("Head").gameObject.transform.Find("Main Camera").gameObject;
        myCamObjRoot = GameObject.Find("CardboardMain").gameObject;
        navigationStateRef = gameObject.GetComponent<IVirtualLabStatePattern>();
        IGDrenderingResRef = gameObject.GetComponent<CYBERO_CardboardRenderingRes>();

        stopwatchTreshold = 0.1f;
        // Example for 1920 x 1080: halves are 960 and 540, quarters are 480 and 270. Integer
        // division truncates odd sizes.
        currentScreenWidth = Screen.width;
        currentScreenHeight = Screen.height;
        currentScreenWidthHalf = currentScreenWidth / 2;
        currentScreenHeightHalf = currentScreenHeight / 2;
        currentScreenWidthQuarter = currentScreenWidthHalf / 2;
        currentScreenHeightQuarter = currentScreenHeightHalf / 2;

        // With a quarter width of 480: the cursor is 96 x 96 with a half width of 48, and the
        // stereo offset is round(96 * -0.1) = -10.
        cursorTextureRenderWidth = currentScreenWidthQuarter / 5;
        cursorTextureRenderHeight = cursorTextureRenderWidth;
        cursorTextureWidthHalf = cursorTextureRenderWidth / 2;
        cursorOffsetStereoscopicValue = (int)Mathf.Round(cursorTextureRenderWidth * cursorOffsetStereoscopicFactor);

        CursorAnimationInit();


        // From the same base, the logo is 80 x 80 with a half width of 40; horizontal offset
        // round(480 / 2.8) = 171, vertical offset round(270 / 1.5) = 180. The logo reuses the
        // cursor's stereo offset, so that value must be computed first.
        logoTextureRenderWidth = currentScreenWidthQuarter / 6;
        logoTextureRenderHeight = logoTextureRenderWidth;
        logoTextureWidthHalf = logoTextureRenderWidth / 2;
        logoOffsetStereoscopicValue = cursorOffsetStereoscopicValue;
        logoOffsetHoricontal = (int)Mathf.Round(currentScreenWidthQuarter / 2.8f);
        logoOffsetVertical = (int)Mathf.Round(currentScreenHeightQuarter  / 1.5f);


        InitLabObjectsList();

        // Splashscreen is the first rendering state, and it moves itself on to move mode.
        currentState = splashscreenMode;
    }
    void Start()
    {
        horicontalOffsetValue = (int)Mathf.Round(currentScreenWidth / horicontalOffsetFactor);
        // Both textures are created at 2 x 2, then resized from CYBERO_CardboardRenderingRes and
        // from the screen size.
        monoRT_p1 = new RenderTexture(2, 2, 0);                              //needed for multi resolution rendering on the mobile GPU with color banding supression etc.
        monoRT_p2 = new RenderTexture(2, 2, 0);

        monoRT_p1.width = IGDrenderingResRef.ReturnRendertextureWidth();
        monoRT_p1.height =  IGDrenderingResRef.ReturnRendertextureHeight();

        // For 1920x1080 this gives 960 * 512 / 960 = 512 and 1080 * 1024 / 1080 = 1024.
        monoRT_p2.width = (int)Mathf.Round(currentScreenWidthHalf * (monoRT_p2_width / 960f));
        monoRT_p2.height = (int)Mathf.Round(currentScreenHeight * (monoRT_p2_height / 1080f));

        monoRT_p1.antiAliasing = 1;
        monoRT_p2.antiAliasing = 1;

        // Only pass 1 gets a 16-bit depth buffer; it is the camera target assigned at the end of
        // Start.
        monoRT_p1.depth = 16;
        monoRT_p2.depth = 0; 

        monoRT_p1.wrapMode = TextureWrapMode.Clamp;
        monoRT_p2.wrapMode = TextureWrapMode.Clamp;
        monoRT_p1.filterMode = FilterMode.Bilinear;
        monoRT_p2.filterMode = FilterMode.Bilinear;
        monoRT_p1.anisoLevel = 8;
        monoRT_p2.anisoLevel = 8;

        if (Application.isEditor)
        {
            Debug.Log("Application Mode: Inside Editor.");
            monoRT_p1.format = RenderTextureFormat.ARGB32;
            monoRT_p2.format = RenderTextureFormat.ARGB32;
        }
        else
        {
            monoRT_p1.format = RenderTextureFormat.ARGB32;
            monoRT_p2.format = RenderTextureFormat.ARGB32;
        }

        // After this assignment, worldcam_mono_pass1 and monoRT_p1 refer to the same texture.
        worldcam_mono_pass1 = monoRT_p1;
        Destroy(worldcam_mono_pass2);
        Destroy(monoRT_p2);
        // Requires an object named Head carrying CYBERO_StereoRig; monoCam1 then draws into pass
        // 1.
        GameObject.Find("Head").GetComponent<CYBERO_StereoRig>().monoCam1.targetTexture = monoRT_p1;                //MonoCams
    }

    /// <summary>
    /// Loads every Texture under the Resources path Cursor/V4_juliaSeq3 and copies them into a
    /// typed array. If nothing is found, the array is empty and cursorAnimationFrameEnd becomes -1.
    /// </summary>
    void CursorAnimationInit()
    {
        cursorTextureObjects = ImportImageSequence(cursorTexturesPath);
        cursorTextures = new Texture[cursorTextureObjects.Length];
        for (int i = 0; i < cursorTextures.Length; i++)
        {
            cursorTextures[i] = (Texture)cursorTextureObjects[i];
        }
        cursorAnimationFrameEnd = cursorTextures.Length - 1;

        Debug.Log("Animated Cursor initialized. Image Sequence length: " + cursorTextures.Length);
    }

    void CursorAnimationUpdate()
    {
        // Example with gazingTopupLimit 1 and 24 frames (end 23): a gaze level of 0.25 maps to
        // 5.75 and rounds to frame 6. The result is not clamped, so a gaze level above the limit
        // gives a frame past the end.
        cursorAnimationFrameNow = (int)Mathf.Round(Map(navigationStateRef.gazingCurrentGazeLevel, 0, navigationStateRef.gazingTopupLimit, 0, cursorAnimationFrameEnd));
    }
    Object[] ImportImageSequence(string givenPath)
    {
        return Resources.LoadAll(givenPath, typeof(Texture));
    }
    #endregion

    #region RenderingUpdates
    private void LateUpdate()
    {
        
    }

    /// <summary>
    /// Sets each object in the array to the given active state. A null entry throws when reached,
    /// after the earlier entries have already been changed.
    /// </summary>
    public void TriggerGeometryOnOff(GameObject[] givenObjects, bool givenValue)
    {
        for (int i = 0; i < givenObjects.Length; i++)
        {
            givenObjects[i].SetActive(givenValue);
        }
    }

    #endregion

    #region Timer Functions

    /// <summary>
    /// Uses the same start-time-of-zero scheme as the other stopwatches, measured in real time.
    /// </summary>
    void IncreaseTimer_FadeIndependent()
    {
        if (fadeIndependentStartTime == 0)
        {
            fadeIndependentStartTime = Time.realtimeSinceStartup;
        }
        else
        {
            fadeIndependentWorldTime = Time.realtimeSinceStartup - fadeIndependentStartTime;
        }
    }
    void ResetTimers_FadeIndependent()
    {
        fadeIndependentWorldTime = 0;
        fadeIndependentStartTime = 0;
    }

    void IncreaseTimer()
    {
        if(stopwatchStartTime == 0)
        {
            stopwatchStartTime = Time.realtimeSinceStartup;
        }
        else
        {
            stopwatchTime = Time.realtimeSinceStartup - stopwatchStartTime;
        }
    }
    void ResetTimers()
    {
        stopwatchTime = 0;
        stopwatchStartTime = 0;
    }
    #endregion


    #region Misc Functions
    /// <summary>
    /// Linear remap without clamping, the same formula as in IVirtualLabStatePattern.
    /// </summary>
    float Map(float x, float in_min, float in_max, float out_min, float out_max)  //Mimic of Arduino map function
    {
        return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
    }
    #endregion
}
