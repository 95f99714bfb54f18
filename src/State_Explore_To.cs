/*
 * Drives the camera rig toward the chosen explorable object and, on arrival, switches the scene
 * into that object's detail view. Each frame the update step moves the camera root one increment
 * toward movingMoveTarget and asks the shared state pattern to refresh its fade. When the root is
 * within 0.1 units, MoveCamera resets gaze and cursor values and calls StateVL_Exploring.
 * StateVL_Exploring reads detailMode_currentlyActive_Script, which the gazing-active state sets
 * beforehand.
 */
using UnityEngine;

/* Script contains:    
 * 
 * This script manages the user state "VL_state_Explore_To". (Raycast, User Input). */

public class State_Explore_To : IVirtualLabState
{
    private readonly IVirtualLabStatePattern VL_navigationStatePattern;

    public State_Explore_To(IVirtualLabStatePattern statePatternVL)
    {
        VL_navigationStatePattern = statePatternVL;
    }

    bool reachedTarget;

    #region main methods 
    public void StateVL_updateState()
    {
        MoveCamera(VL_navigationStatePattern.movingMoveTarget.transform);
        VL_navigationStatePattern.FadeDistanceUpdate();
    }

    #endregion

    #region state transitions

    public void StateVL_toIdle()
    {
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateIdle;
    }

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

    /// <summary>
    /// Reached from MoveCamera on arrival. It shows the detail root, sets the fade flags, lengthens
    /// the far clip and dims ambient light, and hides the lab geometry, waypoints and environment.
    /// It then places and orients the camera and root, and sets currentState to stateExploring
    /// last.
    /// </summary>
    public void StateVL_Exploring()
    {
        // Activate detailmode gameobject.
        VL_navigationStatePattern.detailMode_currentlyActive_Script.ThisDetailmode_Activate();
        VL_navigationStatePattern.detailMode_currentlyActive_Script.thisDetailmode_root.SetActive(true);


        VL_navigationStatePattern.stateRenderingRef.fadingPhase = false;
        VL_navigationStatePattern.stateRenderingRef.fadeIndependentTrigger = true;

        // Increase render clipping distance.
        VL_navigationStatePattern.SetWorldcamFarClip(VL_navigationStatePattern.myCamFarClipDetailMode);
        RenderSettings.ambientIntensity = 0.34f;

        VL_navigationStatePattern.virtualLab_Ref_3D.SetActive(false);
        VL_navigationStatePattern.virtualLab_Ref_waypoints.SetActive(false);
        VL_navigationStatePattern.virtualLab_Ref_environment.gameObject.SetActive(false);

        // Position of camera root to position of detailmode root.
        VL_navigationStatePattern.myCamObjRoot.transform.position = VL_navigationStatePattern.detailMode_currentlyActive_Script.thisDetailmode_root.transform.GetChild(1).transform.TransformPoint(Vector3.zero);

        // Rotate the detailmode root in the x and y axis. (Only rotate 90 in x) 
        Transform cameraD = VL_navigationStatePattern.myCamObj.transform;
        // cameraD is the camera's own Transform, so this shifts the camera object one unit along
        // its forward axis; the detail root then looks at that point.
        cameraD.position += VL_navigationStatePattern.myCamObj.transform.forward;
        VL_navigationStatePattern.detailMode_currentlyActive_Script.thisDetailmode_root.transform.LookAt(cameraD.position, Vector3.up);
        // The -90 and +90 turns about local z bracket a local y turn by minus the root's current x
        // Euler angle, so that correction is made about whichever axis local y points along while
        // the root is turned.
        VL_navigationStatePattern.detailMode_currentlyActive_Script.thisDetailmode_root.transform.Rotate(0, 0, -90);
        VL_navigationStatePattern.detailMode_currentlyActive_Script.thisDetailmode_root.transform.Rotate(0, -VL_navigationStatePattern.detailMode_currentlyActive_Script.thisDetailmode_root.transform.eulerAngles.x, 0);
        VL_navigationStatePattern.detailMode_currentlyActive_Script.thisDetailmode_root.transform.Rotate(0, 0, 90);

        VL_navigationStatePattern.detailMode_currentlyActive_Script.thisDetailmode_lookAroundAnimation.GetComponent<Detailmode_AnimationRing>().AnimationPlayNow();

        // Each hover graphic under the detail root re-records its positions now that the root has
        // been moved and rotated.
        DetailMode_Graphic_Hover[] detailGraphics = VL_navigationStatePattern.detailMode_currentlyActive_Script.thisDetailmode_root.GetComponentsInChildren<DetailMode_Graphic_Hover>();
        foreach (DetailMode_Graphic_Hover thisScript in detailGraphics)
        {
            thisScript.InitialisePositions();
        }

        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateExploring;
    }

    #endregion

    #region user methods
    #region moving
    private void MoveCamera(Transform givenPosition)
    {
        // Arrival test with a 0.1 unit tolerance; gaze level and cursor frame are zeroed before
        // the detail view opens, so no gaze progress carries into the exploring state.
        if (Vector3.Distance(VL_navigationStatePattern.myCamObjRoot.transform.position, givenPosition.transform.position) < 0.1f)
        {
            VL_navigationStatePattern.gazingCurrentGazeLevel = 0.0f;
            VL_navigationStatePattern.stateRenderingRef.cursorAnimationFrameNow = 0;

            Debug.Log("Detailmode turned");
            StateVL_Exploring();
            return;
        }
        Transform cameraObject = VL_navigationStatePattern.myCamObjRoot.transform;
        // Steps at constant speed along the normalized direction: with movingMoveSpeed 2 and
        // deltaTime 0.02 the root advances 0.04 units this frame. The new remaining distance is
        // then stored on the shared pattern.
        cameraObject.transform.position = cameraObject.transform.position + (givenPosition.transform.position - VL_navigationStatePattern.myCamObjRoot.transform.position).normalized * VL_navigationStatePattern.movingMoveSpeed * Time.deltaTime;
        VL_navigationStatePattern.moving_distanceUserToObject = Vector3.Distance(VL_navigationStatePattern.myCamObjRoot.transform.position, givenPosition.transform.position);
    }

    #endregion
    #endregion

}
