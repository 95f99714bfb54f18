/*
 * Runs the virtual lab's navigation state machine. Awake builds one object for each of the seven
 * user states, each given this component as context, and finds the lab's scene objects and cameras
 * by name. Start makes the idle state current. Each Update advances a gaze-lock timer and a
 * throttling stopwatch, then hands control to currentState.StateVL_updateState. State objects such
 * as State_Explore_From read and write the public fields here and switch states by assigning
 * currentState. LateUpdate turns the stopwatch into the sendReducedFrequRay flag, which the next
 * Update sees before it resets the stopwatch.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class IVirtualLabStatePattern : MonoBehaviour
{
   
    #region Adjustable VARIABLES
    [Header("VirtualLab Adjustable Parameters")]
    public float gazingTopupLimit = 1.0f;
    public float gazingIncreaseSpeed_waypoint = 3.0f;
    public float gazingIncreaseSpeed_object = 0.9f;
    [HideInInspector] public float gazingDeclineSpeed = 1.0f;
    public float movingMoveSpeed = 1.0f;
    public GameObject gazingGazeTarget;
    public GameObject waypoint_currentlyActive;
    public GameObject movingMoveTarget;
      
    [Header("VirtualLab Tags")]
    public string tag_waypoint = "CYBERO_VL_waypoint";
    [HideInInspector] public string tag_explorableObject = "CYBERO_VL_explorableObject";
    [HideInInspector] public string tag_detailExit = "CYBERO_VL_detailExit";
    [HideInInspector] public string tag_detailHoverGraphic = "CYBERO_DM_hoverGraphic";

    [Header("Object Fading")]
    [HideInInspector] public float moving_distanceUserToObject;
    [HideInInspector] public float moving_distanceUserToObjectStart;
    [HideInInspector] public float moving_distanceUserToObjectPercentage;

    [Header("DetailMode Settings")]
    [HideInInspector] public GameObject gazingInteractiveTarget;
    
    [Header("Environment Settings")]
    public float myCamFarClipStandard = 12.0f;
    public float myCamFarClipDetailMode = 2.0f;

    [Header("Raycasting")]
    public float raycastRange = 10.0f;
    public float raycastRange_DetailObjectsDistanceLimit = 8.0f;
    public float raycastFrequencyPerSecond = 24.0f;
  
    [HideInInspector] public GameObject myCamObj;
    [HideInInspector] public GameObject myCamObjRoot;
    [HideInInspector] public Camera myCam;

    public State_RenderingPattern stateRenderingRef;

    //available states
    [HideInInspector] public IVirtualLabState currentState;
    /// <summary>
    /// Each state is created once in Awake and reused, so transitions swap currentState between
    /// these instances instead of building new ones.
    /// </summary>
    [HideInInspector] public State_userIdle stateIdle;
    [HideInInspector] public State_userMoving stateMoving;
    [HideInInspector] public State_userGazingActive stateGazingAct;
    [HideInInspector] public State_userGazingDeclining stateGazingDecl;
    [HideInInspector] public State_Explore_To stateExploreTo;
    [HideInInspector] public State_Explore_From stateExploreFrom;
    [HideInInspector] public State_Exploring stateExploring;
    
    //general components
    [HideInInspector] public NavMeshAgent navAgent;
    #endregion

    #region Private VALUES    
    /// <summary>
    /// Throttling stopwatch in real seconds, where a start time of 0 means not started. LateUpdate
    /// compares stopwatchTime with stopwatchTreshold, which Awake sets to 0.1 s.
    /// </summary>
    private float stopwatchTime;
    private float stopwatchStartTime;
    [HideInInspector] public float stopwatchTreshold;
    /// <summary>
    /// True for one Update pass roughly every 0.1 s: LateUpdate sets it, the states see it in the
    /// next Update, and the following LateUpdate clears it because that Update reset the stopwatch.
    /// </summary>
    [HideInInspector] public bool sendReducedFrequRay;
    #endregion

    #region Unity Functions
    private void Awake()
    {
        // Every state keeps this component as its context, so all of them must exist before Start
        // selects stateIdle.
        stateIdle = new State_userIdle(this);
        stateMoving = new State_userMoving(this);
        stateGazingAct = new State_userGazingActive(this);
        stateGazingDecl = new State_userGazingDeclining(this);
        stateExploreTo = new State_Explore_To(this);
        stateExploreFrom = new State_Explore_From(this);
        stateExploring = new State_Exploring(this);

        stateRenderingRef = gameObject.GetComponent<State_RenderingPattern>();

        // GameObject.Find returns only active objects and gives null when nothing matches, so each
        // named object must exist and be active when Awake runs, or the .gameObject access throws.
        virtualLab_Ref_3D = GameObject.Find("Obviro VirtualLab Setup").gameObject;
        virtualLab_Ref_waypoints = GameObject.Find("Waypoints").gameObject;
        virtualLab_Ref_environment = GameObject.Find("ENV").gameObject;

        navAgent = this.GetComponent<NavMeshAgent>();

        // Walks from CardboardMain to its child Head and then to Main Camera. myCam is a separate
        // camera, and it is the one whose far clip the SetWorldcamFarClip methods change.
        myCamObj = GameObject.Find("CardboardMain").gameObject.transform.Find("Head").gameObject.transform.Find("Main Camera").gameObject;
        myCamObjRoot = GameObject.Find("CardboardMain").gameObject;
        myCam = GameObject.Find("CYBERO_MonoCamPass1(Prefab)").GetComponent<Camera>();

        stopwatchTreshold = 0.1f;

        // Replaces any movingMoveTarget set in the Inspector with the scene object of this name.
        movingMoveTarget = GameObject.Find("waypointCameraPosition").gameObject;
    }

    /// <summary>
    /// Maps a distance of 0.4 to 1 and the starting distance to 0, without clamping. Example with a
    /// start of 2.4: a distance of 1.4 gives (1.4 - 0.4) * (0 - 1) / (2.4 - 0.4) + 1 = 0.5. A
    /// distance below 0.4 gives more than 1.
    /// </summary>
    public void FadeDistanceUpdate()
    {
        moving_distanceUserToObjectPercentage = Map(moving_distanceUserToObject, 0.4f, moving_distanceUserToObjectStart, 1, 0);
    }

    void Start()
    {           
        // Unity calls Start before the first Update of an enabled component, so currentState is
        // set before Update dereferences it.
        currentState = stateIdle;
    }

    /// <summary>
    /// Rewinds the shared cursor animation in State_RenderingPattern to its start frame index.
    /// </summary>
    public void CursorUpdate()
    {
        stateRenderingRef.cursorAnimationFrameNow = stateRenderingRef.cursorAnimationFrameStart;
    }

    /// <summary>
    /// State_Explore_From sets this on leaving detail mode. Update clears it once the gaze-lock
    /// stopwatch passes gazeLockWatch_stopwatchTreshold.
    /// </summary>
    [HideInInspector] public bool gazeLockActive;
    private float gazeLockWatch_stopwatchTime;
    private float gazeLockWatch_stopwatchStartTime;
    [HideInInspector] public float gazingCurrentGazeLevel;
    [HideInInspector] public GameObject virtualLab_Ref_3D;
    [HideInInspector] public GameObject virtualLab_Ref_waypoints;
    [HideInInspector] public GameObject virtualLab_Ref_environment;
    [HideInInspector] public GameObject detailMode_currentlyActive_Tree;
    [HideInInspector] public Detailmode_Referencer detailMode_currentlyActive_Script;
    /// <summary>
    /// Copied in LateUpdate, so during Update it holds the previous frame's Time.deltaTime.
    /// </summary>
    [HideInInspector] public float renderDeltaTime_now;

    public float gazeLockWatch_stopwatchTreshold = 3;
    void Update()
    {
        // Resetting before IncreaseTimer makes the stopwatch count again from this frame.
        if (sendReducedFrequRay)
        {

            ResetTimers();
        }

        if (gazeLockActive)
        {
            GazeLock_IncreaseTimer();

            if (gazeLockWatch_stopwatchTime > gazeLockWatch_stopwatchTreshold)  //Unlock Gaze after 3 seconds
            {
                gazeLockActive = false;
                GazeLock_ResetTimers();
                
            }
        }

        // On the frame after a reset this call only records the start time, so stopwatchTime stays
        // 0 until the next frame.
        IncreaseTimer();
        currentState.StateVL_updateState();
    }

    private void LateUpdate()
    {
        if (stopwatchTime > stopwatchTreshold)
        {
            sendReducedFrequRay = true;
        }
        else
        {
            sendReducedFrequRay = false;
        }
        renderDeltaTime_now = Time.deltaTime;
    }
    #endregion

    #region Timer Functions
    /// <summary>
    /// Uses real time, so Time.timeScale does not affect it. The first call after a reset only
    /// stores the start time, and elapsed time is computed from the second call on.
    /// </summary>
    void IncreaseTimer()
    {
        if (stopwatchStartTime == 0)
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

    void GazeLock_IncreaseTimer()
    {
        // A start time of 0 means not started, so the first call records it and yields 0.
        if (gazeLockWatch_stopwatchStartTime == 0)
        {
            gazeLockWatch_stopwatchStartTime = Time.realtimeSinceStartup;
        }
        gazeLockWatch_stopwatchTime = Time.realtimeSinceStartup - gazeLockWatch_stopwatchStartTime;
    }

    void GazeLock_ResetTimers()
    {
        gazeLockWatch_stopwatchTime = 0;
        gazeLockWatch_stopwatchStartTime = 0;
    }
    #endregion

    #region Misc Functions
    /// <summary>
    /// Used together with myCamFarClipDetailMode and myCamFarClipStandard. State_Explore_From
    /// restores the standard value through this method.
    /// </summary>
    public void SetWorldcamFarClip(float givenValue)
    {
        myCam.farClipPlane = givenValue;
    }

    public void ResetWorldcamFarClip()
    {
        myCam.farClipPlane = myCamFarClipStandard;
    }

    /// <summary>
    /// Linear remap with no clamping. For example, Map(5, 0, 10, 0, 100) is 50 and Map(15, 0, 10,
    /// 0, 100) is 150.
    /// </summary>
    float Map(float x, float in_min, float in_max, float out_min, float out_max)  //Mimic of Arduino map function
    {
        return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
    }
    #endregion
}
