/*
 * Drains the gaze meter while the user looks away from the current target, and hands back to
 * gazing-active as soon as the ray lands on something gazeable again. Each frame SendRaycast
 * lowers the level or switches state, then CheckGazeLevel handles an empty meter. The target kept
 * in gazingGazeTarget decides whether an empty meter returns to idle or back to the detail view.
 */
using UnityEngine;
/*
 * This script manages the user state "state_userGazingDeclining". (Raycast, User Input). */

public class State_userGazingDeclining : IVirtualLabState
{
    private readonly IVirtualLabStatePattern VL_navigationStatePattern;

    public State_userGazingDeclining(IVirtualLabStatePattern statePatternVL)
    {
        VL_navigationStatePattern = statePatternVL;
    }

    #region state transitions
    public void StateVL_updateState()
    {
        SendRaycast();
        CheckGazeLevel();
    }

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
        Debug.Log("Statemachine: Cannot transition to same state.");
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

    #region raycast
    private void SendRaycast()
    {
        RaycastHit hit;
        Ray ray = new Ray(VL_navigationStatePattern.myCam.transform.position, VL_navigationStatePattern.myCam.transform.forward);
        if (Physics.Raycast(ray, out hit, VL_navigationStatePattern.raycastRange))
        {
            // If raycast hits explorable object out of range.
            if (hit.collider.CompareTag(VL_navigationStatePattern.tag_explorableObject) && Vector3.Distance(hit.collider.gameObject.transform.position, VL_navigationStatePattern.myCamObjRoot.transform.position) >= VL_navigationStatePattern.raycastRange_DetailObjectsDistanceLimit)
            {
                // Explorable objects at or beyond raycastRange_DetailObjectsDistanceLimit drain at
                // full speed; the >= means an object exactly at the limit counts as too far.
                VL_navigationStatePattern.gazingCurrentGazeLevel -= (VL_navigationStatePattern.gazingDeclineSpeed * VL_navigationStatePattern.renderDeltaTime_now);
            }

            // if raycasting a different waypoint.. switch gazing target.
            else if (hit.collider.CompareTag(VL_navigationStatePattern.tag_waypoint) && hit.collider.gameObject != VL_navigationStatePattern.gazingGazeTarget)
            {
                // Looking at another waypoint restarts the meter from zero on that waypoint
                // instead of resuming the old target's level.
                VL_navigationStatePattern.gazingCurrentGazeLevel = 0;
                VL_navigationStatePattern.gazingGazeTarget = hit.collider.gameObject;
                StateVL_toGazingActive();
            }

            // If raycast hits waypoint or exit or explorable object.
            else if (hit.collider.CompareTag(VL_navigationStatePattern.tag_waypoint) || hit.collider.CompareTag(VL_navigationStatePattern.tag_detailExit) || hit.collider.CompareTag(VL_navigationStatePattern.tag_explorableObject) && Vector3.Distance(hit.collider.gameObject.transform.position, VL_navigationStatePattern.myCamObjRoot.transform.position) <= VL_navigationStatePattern.raycastRange_DetailObjectsDistanceLimit)
            {
                // && binds tighter than ||, so the distance limit applies only to explorable
                // objects. Any waypoint, which by now is the current one, or any detail exit
                // resumes gazing with the level left where it was.
                StateVL_toGazingActive();
            }

            else if (hit.collider.gameObject.layer == 0)
            {
                // Layer 0 hits outside these tags drain at full speed.
                VL_navigationStatePattern.gazingCurrentGazeLevel -= (VL_navigationStatePattern.gazingDeclineSpeed * VL_navigationStatePattern.renderDeltaTime_now);
            }
        }

        else
        {
            // A miss drains at 0.3 of the normal rate: with gazingDeclineSpeed 1 and a 0.02 s
            // frame the level drops 0.006 instead of 0.02.
            VL_navigationStatePattern.gazingCurrentGazeLevel -= (VL_navigationStatePattern.gazingDeclineSpeed * 0.3f * VL_navigationStatePattern.renderDeltaTime_now);
        }
    }
    #endregion

    #region gazelevel
    private void CheckGazeLevel()
    {
        if (VL_navigationStatePattern.gazingCurrentGazeLevel <= 0)
        {
            // An empty meter is clamped to zero and the cursor reset to its first frame. For
            // targets with other tags the state stays in declining with the level at zero.
            VL_navigationStatePattern.gazingCurrentGazeLevel = 0;
            VL_navigationStatePattern.stateRenderingRef.cursorAnimationFrameNow = VL_navigationStatePattern.stateRenderingRef.cursorAnimationFrameStart;

            if (VL_navigationStatePattern.gazingGazeTarget.CompareTag(VL_navigationStatePattern.tag_waypoint))
            {
                StateVL_toIdle();
            }
            else if (VL_navigationStatePattern.gazingGazeTarget.CompareTag(VL_navigationStatePattern.tag_detailExit))
            {
                StateVL_Exploring();
            }
        }
    }

    #endregion
}
