/*
 * Slides the camera root toward movingMoveTarget at a fixed speed each frame and returns to idle
 * once it is within 0.1 units. The target must be set before entering, as the gazing-active state
 * does when a waypoint's gaze meter fills.
 */
using UnityEngine;
/*
 * This script manages the user state "state_userMoving". (Raycast, User Input). */

public class State_userMoving : IVirtualLabState
{
    private readonly IVirtualLabStatePattern VL_navigationStatePattern;

    public State_userMoving(IVirtualLabStatePattern statePatternVL)
    {
        VL_navigationStatePattern = statePatternVL;
    }

    bool reachedTarget;

    #region main methods 
    public void StateVL_updateState()
    {
        MoveCamera(VL_navigationStatePattern.movingMoveTarget.transform);
    }

    #endregion

    #region state transitions

    public void StateVL_toIdle()
    {
        // Leaving for idle clears the stored distance and refreshes the cursor through the shared
        // pattern before swapping states.
        VL_navigationStatePattern.moving_distanceUserToObject = 0;
        VL_navigationStatePattern.CursorUpdate();
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateIdle;
    }

    public void StateVL_toMoving()
    {
        Debug.Log("Statemachine: Cannot transition to same state.");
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
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateExploreTo;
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

    #region user methods
    #region moving
    private void MoveCamera(Transform givenPosition)
    {
        if (Vector3.Distance(VL_navigationStatePattern.myCamObjRoot.transform.position, givenPosition.transform.position) < 0.1f)
        {
            // Arrival zeroes the gaze level so the idle state starts with an empty meter.
            VL_navigationStatePattern.gazingCurrentGazeLevel = 0.0f;

            StateVL_toIdle();
            return;
        }
        Transform cameraObject = VL_navigationStatePattern.myCamObjRoot.transform;
        // Each frame moves movingMoveSpeed times Time.deltaTime units along the normalized
        // direction; 3 and 0.02 give 0.06 units. Unlike the explore-to state, no remaining
        // distance is stored.
        cameraObject.transform.position = cameraObject.transform.position + (givenPosition.transform.position - VL_navigationStatePattern.myCamObjRoot.transform.position).normalized * VL_navigationStatePattern.movingMoveSpeed * Time.deltaTime;
    }

    #endregion
    #endregion
}
