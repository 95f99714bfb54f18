using UnityEngine;
/*
 * This script manages the user state "state_userIdle". (Raycast, User Input). */

public class State_userIdle : IVirtualLabState
{
    private readonly IVirtualLabStatePattern VL_navigationStatePattern;

    public State_userIdle(IVirtualLabStatePattern statePatternVL)
    {
        VL_navigationStatePattern = statePatternVL;
    }

    #region main methods 
    public void StateVL_updateState()
    {
        SendRaycast();
    }

    #endregion

    #region state transitions

    public void StateVL_toIdle()
    {
        Debug.Log("Statemachine: Cannot transition to same state.");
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
    #region raycast 
    private void SendRaycast()
    {
        // Raycasts only when no gaze lock is active and sendReducedFrequRay is set. Both flags are
        // set outside this class.
        if (VL_navigationStatePattern.gazeLockActive == false && VL_navigationStatePattern.sendReducedFrequRay == true)
        {
            // Send raycast in intervals to only check for waypoints & exploreObjects.
            // if it hits a waypoint or explore object, transition to the gazing active state.

            RaycastHit hit;
            Ray ray = new Ray(VL_navigationStatePattern.myCam.transform.position, VL_navigationStatePattern.myCam.transform.forward);
            if (Physics.Raycast(ray, out hit, VL_navigationStatePattern.raycastRange))
            {
                // On raycast hit something. 
                VL_navigationStatePattern.gazingGazeTarget = hit.collider.gameObject;

                // If raycast hits waypoint.
                // movingMoveTarget or gazingGazeTarget shouldnt interfere here, since its transitioning to its concurrent state form idle state. It will return  to idle state after. 
                if (hit.collider.CompareTag(VL_navigationStatePattern.tag_waypoint) && hit.collider.gameObject.transform.GetChild(0).transform.gameObject != VL_navigationStatePattern.movingMoveTarget)
                {
                    // A waypoint whose child 0 is the current move target is the one just reached,
                    // so it does not start a new gaze.
                    StateVL_toGazingActive();
                }
                // If raycast hits explorable object.
                if (hit.collider.CompareTag(VL_navigationStatePattern.tag_explorableObject) && Vector3.Distance(hit.collider.gameObject.transform.position, VL_navigationStatePattern.myCamObjRoot.transform.position) <= VL_navigationStatePattern.raycastRange_DetailObjectsDistanceLimit)
                {
                    // The referencer is cached before gazing starts. A collider carries one tag,
                    // so at most one of these two checks fires.
                    VL_navigationStatePattern.detailMode_currentlyActive_Script = VL_navigationStatePattern.gazingGazeTarget.GetComponent<Detailmode_Referencer>();
                    StateVL_toGazingActive();
                }
            }
        }
    }
    #endregion
    #endregion
}
