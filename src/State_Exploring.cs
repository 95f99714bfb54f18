/*
 * Keeps the user in an object's detail view and checks the gaze ray each frame. A hit on the
 * detail-exit tag hands control to the gazing-active state, which fills the gaze level toward
 * leaving. A hit on a hover graphic tells that graphic it is being looked at. The transitions
 * otherwise only reassign currentState on the shared pattern.
 */
using UnityEngine;

/* Script contains:    
 * 
 * This script manages the user state "VL_state_userExploring". (Raycast, User Input). */

public class State_Exploring : IVirtualLabState
{
    private readonly IVirtualLabStatePattern VL_navigationStatePattern;

    public State_Exploring(IVirtualLabStatePattern statePatternVL)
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

    public void StateVL_Exploring()
    {
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateExploring;
    }

    #endregion

    #region user methods
    #region raycast 

    private void SendRaycast()
    {
        RaycastHit hit;
        Ray ray = new Ray(VL_navigationStatePattern.myCam.transform.position, VL_navigationStatePattern.myCam.transform.forward);
        // The ray starts at the camera and follows its forward direction up to raycastRange; a
        // miss, or a hit on any other tag, does nothing this frame.
        if (Physics.Raycast(ray, out hit, VL_navigationStatePattern.raycastRange))
        {
            // Only the exit tag leaves this state; HoverNow is called again on every frame the ray
            // stays on a hover graphic.
            if (hit.collider.CompareTag(VL_navigationStatePattern.tag_detailExit))
            {
                StateVL_toGazingActive();
            }
            else if (hit.collider.CompareTag(VL_navigationStatePattern.tag_detailHoverGraphic))
            {
                // On hover.
                hit.collider.gameObject.GetComponent<DetailMode_Graphic_Hover>().HoverNow();
            }
        }
    }

    #endregion
    #endregion
}
