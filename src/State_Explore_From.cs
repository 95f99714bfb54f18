/*
 * Navigation state for leaving detail mode. On its first update it restores the world view and
 * returns to idle, so it stays current for a single StateVL_updateState call. It works only
 * through the shared IVirtualLabStatePattern: it writes that component's fields, the rendering
 * pattern's cursor and fade fields, and the active detail-mode objects.
 */
using UnityEngine;

public class State_Explore_From : IVirtualLabState
{

    private readonly IVirtualLabStatePattern VL_navigationStatePattern;

    public State_Explore_From(IVirtualLabStatePattern statePatternVL)
    {
        VL_navigationStatePattern = statePatternVL;
    }

    #region States updateInterface
    /// <summary>
    /// No condition is checked, so the exit runs on the first update after this state becomes
    /// current.
    /// </summary>
    public void StateVL_updateState()
    {

        StateVL_toIdle();
    }

    #endregion

    #region State Transitions  
    /// <summary>
    /// Needs waypoint_currentlyActive with at least one child and a non-null
    /// detailMode_currentlyActive_Script. GetChild(0) throws when the waypoint has no children.
    /// </summary>
    public void StateVL_toIdle()
    {
        RenderSettings.ambientIntensity = 0.2f;
        VL_navigationStatePattern.SetWorldcamFarClip(VL_navigationStatePattern.myCamFarClipStandard);
        VL_navigationStatePattern.gazingCurrentGazeLevel = 0;
        VL_navigationStatePattern.stateRenderingRef.cursorAnimationFrameNow = 0;

        // Restarts the rendering pattern's timed opacity ramp, which then runs in that component's
        // own Update.
        VL_navigationStatePattern.stateRenderingRef.fadeIndependentTrigger = true;

        // Arms the gaze lock. IVirtualLabStatePattern.Update releases it after
        // gazeLockWatch_stopwatchTreshold seconds.
        VL_navigationStatePattern.gazeLockActive = true;
        

        VL_navigationStatePattern.virtualLab_Ref_3D.SetActive(true);
        VL_navigationStatePattern.virtualLab_Ref_waypoints.SetActive(true);
        VL_navigationStatePattern.virtualLab_Ref_environment.gameObject.SetActive(true);

        // The exit point is first stored on the detail-mode script, then used to place the camera
        // rig root at the waypoint's first child.
        VL_navigationStatePattern.detailMode_currentlyActive_Script.thisDetailmode_exitpoint = VL_navigationStatePattern.waypoint_currentlyActive.transform.GetChild(0).transform.position;
        VL_navigationStatePattern.myCamObjRoot.transform.position = VL_navigationStatePattern.detailMode_currentlyActive_Script.thisDetailmode_exitpoint;       //RESET on the World Cam

        VL_navigationStatePattern.detailMode_currentlyActive_Script.thisDetailmode_root.SetActive(false);
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateIdle;
    }
    /// <summary>
    /// The remaining transitions only swap currentState and skip the restore steps done in
    /// StateVL_toIdle.
    /// </summary>
    public void StateVL_toMoving()
    {
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateMoving;
    }
    public void StateVL_toGazingActive()
    {
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateGazingAct;
    }
    public void StateVL_toGazingDeclining()
    {
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateGazingDecl;
    }
    public void StateVL_Explore_To()
    {
        Debug.Log("Statemachine: Cannot transition to same state.");
    }
    public void StateVL_Explore_From()
    {
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateExploreFrom;
    }
    public void StateVL_Exploring()
    {
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateExploring;
    }
    #endregion
}
